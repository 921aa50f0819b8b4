/*
 * Adapts plotter library objects for display in a property grid. AllSignalsCollection flattens the
 * signals of every Y axis into one list. It picks the XY-mode or plain wrapper from the plotter's
 * current XYModeEnabled flag, and rebuilds the list whenever Count is read or an item is removed.
 * BinarySignalXY hides AutomaticHidePoints from the grid but still forwards it to the wrapped
 * signal. YAxisWithoutSignals hides its signal list and returns null for it. SignalsWrapper builds
 * a fresh signal collection carrying the XY flag on each read.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using torneTec.Visualization.PropertyGrid;
using dRTLib = torneTec.PlotterLib4;

namespace torneTec.Visualization.Instruments.Adapter {
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class BinarySignalXY : BinarySignal {

        public BinarySignalXY(dRTLib.BinarySignal RCW) : base(RCW) {
        }

        [Browsable(false)]
        public override bool AutomaticHidePoints {
            // Hidden from the grid, but reads and writes still go straight through to the wrapped
            // signal.
            get { return RCW.AutomaticHidePoints; }
            set { RCW.AutomaticHidePoints = value; }
        }
    }

    [LocalizableDisplayName("COLLECTION_DISPLAY_STRING_Signals", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class AllSignalsCollection : IPropertyGridBaseList, IProvideRemove {

        private dRTLib.Plotter2Class m_RCW;
        /// <summary>
        /// A snapshot of every axis's signals, ordered by axis and then by signal within each axis;
        /// InitSignalList refreshes it.
        /// </summary>
        public List<SignalXYMode> m_Sigs = new List<SignalXYMode>();

        public AllSignalsCollection(dRTLib.Plotter2Class RCW) {
            this.m_RCW = RCW;
            this.InitSignalList();
        }

        private dRTLib.Plotter2Class RCW {
            get { return this.m_RCW; }
        }

        /// <summary>
        /// Clears and refills the list from the live plotter, so changes made elsewhere show up.
        /// Each entry's Axis label carries its axis index: a signal on the third axis gets the
        /// YAxis display name followed by " [2]".
        /// </summary>
        private void InitSignalList() {
            this.m_Sigs.Clear();
            for (int i = 0; i < this.RCW.YAxes.Count; i++) {
                dRTLib.YAxis axis = this.RCW.YAxes.Item(i);
                for (int j = 0; j < axis.Signals.Count; j++) {
                    if (this.RCW.XYModeEnabled) {
                        SignalXYMode sigXYmode = new SignalXYMode(axis.Signals.Item(j));
                        sigXYmode.Axis = torneTec.Visualization.Instruments.Adapter.Properties.Resources.DISPLAY_NAME_YAxis + " [" + i + "]";
                        this.m_Sigs.Add(sigXYmode);
                    } else {
                        Signal sig = new Signal(axis.Signals.Item(j));
                        sig.Axis = torneTec.Visualization.Instruments.Adapter.Properties.Resources.DISPLAY_NAME_YAxis + " [" + i + "]";
                        this.m_Sigs.Add(sig);
                    }
                }
            }
        }

        public int Count {
            get {
                // Reading Count rebuilds the snapshot, so indexes passed to Item should be taken
                // after a Count read.
                this.InitSignalList();
                return this.m_Sigs.Count;
            }
        }

        /// <summary>
        /// Does not refresh the list, so the index refers to the last rebuild; an out-of-range
        /// index throws from the List indexer.
        /// </summary>
        public object Item(int index) {
            return this.m_Sigs[index];
        }

        public Type ListItemType {
            get {
                // Follows the live mode flag, the same choice InitSignalList uses when it creates
                // the wrappers.
                if (this.RCW.XYModeEnabled) {
                    return typeof(SignalXYMode);
                } else {
                    return typeof(Signal);
                }
            }
        }

        public void Remove(int index) {
            // Matches the underlying signal by Equals against the wrapped object, removes the
            // first match only and stops searching. If nothing matches, nothing is removed, but
            // the list is still rebuilt.
            SignalXYMode sig = this.m_Sigs[index];
            bool removed = false;
            for (int i = 0; i < this.m_RCW.YAxes.Count; i++) {
                dRTLib.YAxis axis = this.m_RCW.YAxes.Item(i);
                for (int j = 0; j < axis.Signals.Count; j++) {
                    dRTLib.Signal thisSig = axis.Signals.Item(j);
                    if (thisSig.Equals(sig.RCW)) {
                        axis.Signals.Remove(j);
                        removed = true;
                        break;
                    }
                }
                // The inner break leaves only the signal loop, so this check also ends the axis
                // loop after a removal.
                if (removed) {
                    break;
                }
            }

            this.InitSignalList();
        }
    }

    public class YAxisWithoutSignals : YAxis {
        public YAxisWithoutSignals(dRTLib.YAxis axis)
            : base(axis) {

        }

        [Browsable(false)]
        public override SignalsWrapper Signals {
            // Always null, so this axis offers no signal list in the grid.
            get {
                return null;
            }
        }
    }

    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class SignalsWrapper {
        private dRTLib.Signals m_Signals;
        private bool m_XYModeEnabled;

        public SignalsWrapper(dRTLib.Signals signals, bool XYModeEnabled) {
            this.m_Signals = signals;
            this.m_XYModeEnabled = XYModeEnabled;
        }

        [LocalizableDisplayName("DISPLAY_NAME_SignalsWrapper_Signals", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter")]
        [Category("Signals")]
        [LocalizableDescription("DESCRIPTION_SignalsWrapper_Signals", "torneTec.Visualization.Instruments.Adapter.Properties.Resources", "PlotterAdapter")]
        [HelpID(0x1E000039)]
        public Signals Signals {
            get {
                // Builds a new Signals object on every read, using the mode flag given at
                // construction rather than the plotter's live flag.
                Signals sig = new Signals(m_Signals);
                sig.XYModeEnabled = this.m_XYModeEnabled;
                return sig;
            }
        }


        public override string ToString() {
            // Fixed text shown as the collapsed value in the property grid.
            return "Signals Collection";
        }
    }

}
