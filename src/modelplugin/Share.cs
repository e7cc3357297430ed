/*
 * Holds a single static Sl instance that other code reaches through Share.languagemode.
 */
namespace modelplugin
{
	public class Share
	{
		public static Sl languagemode = new Sl();
	}
}
