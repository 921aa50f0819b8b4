using System.ComponentModel;
using torneTec.Visualization.PropertyGrid;

namespace torneTec.Visualization.Instruments.Adapter
{
    /// <summary>
    /// Represents a Trajectory for cursor datas.
    /// </summary>
    [TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public class Trajectory
    {
        /// <summary>
        /// Trajectory flags live on the plotter header; this class only groups three of them as an
        /// expandable entry in the property grid. The header is never released here. SortOrder sets
        /// the grid order regardless of declaration order: Delta 100, Max 200, Min 300.
        /// </summary>
        private PlotterLib4.PlotterHeader RCW;

        /// <summary>
        /// Constructor with RCW parameter
        /// </summary>
        /// <param name="RCW">RCW</param>
        public Trajectory(PlotterLib4.PlotterHeader RCW)
        {
            this.RCW = RCW;
        }

        /// <summary>
        /// Gets or sets whether the cursor datas are shown in the trajectory min box within the cursor data area or not.
        /// </summary>
        [LocalizableDisplayName("DISPLAY_NAME_Trajectory_CursorDataTrajectoryMinVisible", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter")]
        [LocalizableDescription("DESCRIPTION_Trajectory_CursorDataTrajectoryMinVisible", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter")]
        [SortOrder(300)]
        [HelpID(503316525)]
        public bool CursorDataTrajectoryMinVisible
        {
            get
            {
                // Read from the header on every call, so changes made inside the plotter show up
                // at once.
                return RCW.CursorDataTrajectoryMinVisible;
            }

            set
            {
                RCW.CursorDataTrajectoryMinVisible = value;
            }
        }

        /// <summary>
        /// Gets or sets whether the cursor datas are shown in the trajectory max box within the cursor data area or not.
        /// </summary>
        [SortOrder(200)]
        [LocalizableDisplayName("DISPLAY_NAME_Trajectory_CursorDataTrajectoryMaxVisible", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter")]
        [LocalizableDescription("DESCRIPTION_Trajectory_CursorDataTrajectoryMaxVisible", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter")]
        [HelpID(503316526)]
        public bool CursorDataTrajectoryMaxVisible
        {
            get
            {
                return RCW.CursorDataTrajectoryMaxVisible;
            }

            set
            {
                RCW.CursorDataTrajectoryMaxVisible = value;
            }
        }

        /// <summary>
        /// Gets or sets whether the cursor datas are shown in the trajectory delta box within the cursor data area or not.
        /// </summary>
        [LocalizableDescription("DESCRIPTION_Trajectory_CursorDataTrajectoryDeltaVisible", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter")]
        [LocalizableDisplayName("DISPLAY_NAME_Trajectory_CursorDataTrajectoryDeltaVisible", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter")]
        [SortOrder(100)]
        [HelpID(503316527)]
        public bool CursorDataTrajectoryDeltaVisible
        {
            get
            {
                return RCW.CursorDataTrajectoryDeltaVisible;
            }

            set
            {
                RCW.CursorDataTrajectoryDeltaVisible = value;
            }
        }
    }
}
