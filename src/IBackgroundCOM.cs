using System.Drawing;

namespace torneTec.Visualization.Instruments.Adapter
{
    /// <summary>
    /// The background of a plotter instrument as the instrument and automation see it.
    /// </summary>
    public interface IBackgroundCOM
    {
        Color Color { get; set; }
        bool Transparent { get; set; }
        IPictureCOM Picture { get; }
        bool ColoredSelection { get; set; }
    }
}
