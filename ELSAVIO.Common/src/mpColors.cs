
/*
 * Holds five fixed RGB colors as public static fields for drawing code; gray and cyan each pair a
 * base shade with a lighter one.
 */
namespace ELSAVIO.Common
{
	public static class mpColors
	{
		public static System.Drawing.Color mpGray = System.Drawing.Color.FromArgb(77, 77, 77);
		public static System.Drawing.Color mpGrayLight = System.Drawing.Color.FromArgb(130, 130, 130);
		public static System.Drawing.Color mpCyan = System.Drawing.Color.FromArgb(0, 174, 239);
		public static System.Drawing.Color mpCyanLight = System.Drawing.Color.FromArgb(76, 198, 243);
		public static System.Drawing.Color mpBlue = System.Drawing.Color.FromArgb(0, 63, 125);
	}
}
