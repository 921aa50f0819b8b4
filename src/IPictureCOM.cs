using torneTec.Common.Automation.Enums;

namespace torneTec.Visualization.Instruments.Adapter
{
    /// <summary>
    /// The picture shown in the background of a plotter instrument.
    /// </summary>
    public interface IPictureCOM
    {
        PictureStyleConstants Style { get; set; }
        bool Visible { get; set; }
        string Path { get; set; }
    }
}
