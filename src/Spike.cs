/*
 * When a living stickman's part touches this object before the game ends, the part is pushed away
 * from the contact point, the stickman takes 5 damage, and blood and a sound are played.
 */
using UnityEngine;

public class Spike : MonoBehaviour {

	const float SPIKE_DAMAGE = 5f;

	void OnCollisionEnter(Collision other)
	{
		if(GameplayControl.instance.isEndGame)
			return;

		StickManPart spm = other.gameObject.GetComponent<StickManPart>();

		if (spm == null || spm.stickman == null)
			return;

		if (spm.stickman.currentHealth <= 0 || !spm.stickman.isAlive)
			return;

		Vector3 cont = other.contacts[0].point;
		spm.StartPush((spm.stickman.head.transform.position - cont).normalized, cont, 0.25f);

		spm.stickman.Hit(SPIKE_DAMAGE, spm);

		GameplayControl.instance.CreateParticle(GameplayControl.instance.bloodP, cont, 3f);
		GameplayControl.instance.PlaySwordSound();
	}
}
