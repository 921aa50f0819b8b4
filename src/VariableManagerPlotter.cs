using System;
using System.Runtime.Serialization;
using System.Runtime.InteropServices.ComTypes;

using torneTec.Common.VariableAccessLib;

namespace torneTec.Visualization.Instruments.Adapter
{
    /// <summary>
    /// Represents a plotter variable manager.
    /// </summary>
    [Serializable]
    public class VariableManagerPlotter : VariableManager, IVariableManagerPlotter
    {
        /// <summary>
        /// Axis and signal IDs address the signal inside the plotter. Drag and drop uses them to
        /// copy and delete signals. GetObjectData writes neither, so they are not serialized by
        /// this class.
        /// </summary>
        private int m_AxisID;
        private int m_SignalID;

        private IStream m_ConnectionStream;

        /// <summary>
        /// Initializes a new instance of the <see cref="VariableManagerPlotter"/> class.
        /// </summary>
        public VariableManagerPlotter()
        {
        }

        #region Serialization

        /// <summary>
        /// Initializes a new instance of the <see cref="VariableManagerPlotter"/> class from serialization info.
        /// </summary>
        /// <param name="info">The serialization info.</param>
        /// <param name="context">The streaming context</param>
        protected VariableManagerPlotter(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// Gets the data of this instance that is required to serialize.
        /// </summary>
        /// <param name="info">The serialization info.</param>
        /// <param name="context">The streaming context.</param>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            // Marker entry for this subclass; the deserialization constructor does not read it.
            info.AddValue("VariableManagerPlotter", 1, typeof(int));
        }

        #endregion

        /// <summary>
        /// Display access. For this reason no admin display string is requested, and this manager
        /// raises no connection add or remove events itself.
        /// </summary>
        protected override VaVariableAccessType VarAccessType
        {
            get
            {
                return VaVariableAccessType.VAACCESS_DISPLAY;
            }
        }

        protected override bool InstrumentNeedsDisplayString
        {
            get
            {
                // Override to return false due to VaVariableAccessType.VAACCESS_DISPLAY which do not support AdminString
                return false;
            }
        }

        protected override bool ConnectionAddEventsShouldBeRaised
        {
            get
            {
                // Change in case of plotter (in case of VaVariableAccessType.VAACCESS_DISPLAY connection events are raised by the plotter)
                return false;
            }
        }

        protected override bool ConnectionRemoveEventsShouldBeRaised
        {
            get
            {
                // Change in case of plotter (in case of VaVariableAccessType.VAACCESS_DISPLAY connection events are raised by the plotter)
                return false;
            }
        }

        /// <summary>
        /// Gets or sets the axis ID.
        /// </summary>
        /// <value>The axis ID.</value>
        public int AxisID
        {
            get
            {
                return m_AxisID;
            }
            set
            {
                m_AxisID = value;
            }
        }

        /// <summary>
        /// Gets or sets the signal ID.
        /// </summary>
        /// <value>The signal ID.</value>
        public int SignalID
        {
            get
            {
                return m_SignalID;
            }
            set
            {
                m_SignalID = value;
            }
        }

        /// <summary>
        /// A stream set by SetDragDropStream takes precedence over the base stream. Nothing here
        /// clears it, so it stays in effect for later reads.
        /// </summary>
        protected override IStream ConnectionStream
        {
            get
            {
                if (m_ConnectionStream != null)
                {
                    return m_ConnectionStream;
                }
                return base.ConnectionStream;
            }
        }

        /// <summary>
        /// Passing null makes ConnectionStream fall back to the base stream again.
        /// </summary>
        public void SetDragDropStream(IStream connectionStream)
        {
            m_ConnectionStream = connectionStream;
        }
    }
}
