// Stand-in for Microsoft.WindowsCE.Forms: the phone's hardware buttons. StartForm only creates one.
namespace Microsoft.WindowsCE.Forms
{
	public class HardwareButton : System.ComponentModel.Component
	{
	}
}
