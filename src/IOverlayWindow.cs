/*
 * Declares a layered overlay window with write-only visibility, bounds, color and border settings,
 * and a Render event that supplies Graphics.
 */
using System.Drawing;

namespace torneTec.Visualization.Instruments.Adapter
{
	public delegate void RenderEventHandler(Graphics graphics);

	
	public interface ILayeredWindow
	{
		

			bool Show
			{
				set;
			}
			Rectangle Rectangle
			{
				get;
				set;
			}
			Color Color
			{				 
				get;
				set;
			}
			bool BorderEnabled
			{
				get;
				set;
			}
		
			event RenderEventHandler Render;
		
	}
}
