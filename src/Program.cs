/*
 * Entry point: runs the GFlow form's message loop until it closes.
 */
using System.Windows.Forms;

namespace G_Flow
{
	public class Program
	{
		static void Main()
		{
			Application.Run(new GFlow());
		}
	}
}
