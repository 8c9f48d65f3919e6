// Stand-in for Microsoft.WindowsCE.Forms.InputModeEditor, Windows Mobile's keypad
// input-mode API, which no package serves. A desktop keyboard has no input mode to
// switch, so SetInputMode does nothing; OptionsForm's own KeyPress filter keeps its
// fields numeric.
using System.Windows.Forms;

namespace Microsoft.WindowsCE.Forms
{
	public enum InputMode
	{
		Numeric
	}

	public static class InputModeEditor
	{
		public static void SetInputMode( Control control, InputMode mode )
		{
		}
	}
}
