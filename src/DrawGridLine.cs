/*
 * After each render of the camera it is attached to, draws a grey grid with GL lines at z = 50:
 * vertical lines every 4 units from x = -240 to 240 (121 lines) and horizontal lines from y = -160
 * to 160 (81 lines).
 */
using UnityEngine;

public class DrawGridLine : MonoBehaviour
{
    private const int TOP = 160;
    private const int RIGHT = 240;
    private const int FIXED_Z = 50;
    private const int FIXED_GRID_SPACE = 4;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    void OnPostRender()
    {
        GL.Begin(GL.LINES);
        GL.Color(Color.grey);
        for (int i = -RIGHT; i <= RIGHT; i += FIXED_GRID_SPACE)
        {
            GL.Vertex(new Vector3(i, TOP, FIXED_Z));
            GL.Vertex(new Vector3(i, -TOP, FIXED_Z));
        }
        for (int j = -TOP; j <= TOP; j += FIXED_GRID_SPACE)
        {
            GL.Vertex(new Vector3(RIGHT, j, FIXED_Z));
            GL.Vertex(new Vector3(-RIGHT, j, FIXED_Z));
        }
        GL.End();
    }
}
