/*
 * Navigator tree node for a plotter's binary signal collection. It shows an icon with alert
 * overlay and a localized caption, takes its children from the collection's NavigatorInfos, and
 * offers a variable paste command. Selection requests go to the owning instrument, and each drag
 * event runs the base handling first and is then passed, together with the collection, to the
 * owner's PlotterConnectionObject.
 */
using System;
using System.Windows.Forms;

using torneTec.Visualization.Navigator;
using torneTec.Visualization.DragAndDrop;
using torneTec.Visualization.Instruments.Adapter.Properties;
using torneTec.Visualization.Instruments.Navigator.Commands;
using torneTec.Visualization.Layouter;

namespace torneTec.Visualization.Instruments.Adapter.Navigator
{
    public class PlotterBinarySignalsNavigatorInfo : NavigatorInfoBase
    {
        #region Fields

        private BinarySignals childColl;

        private NavigatorItemImageElement iconElem;
        private NavigatorItemTextElement textElem;

        #endregion

        #region Constructors

        public PlotterBinarySignalsNavigatorInfo(BinarySignals childCollInit)
        {
            this.childColl = childCollInit;
            this.Children = childCollInit.NavigatorInfos;

            iconElem = new NavigatorItemImageElement();
            textElem = new NavigatorItemTextElement();

            iconElem.Image = Resources.BinarySignals;
            iconElem.EnableAlertOverlay = true;
            textElem.Text = Resources.NAVI_DISPLAYNAME_BinarySignalCollection;
            textElem.ToolTipText = Resources.NAVI_DISPLAYNAME_BinarySignalCollection;
            iconElem.ToolTipText = Resources.NAVI_DISPLAYNAME_BinarySignalCollection;

            #region Items

            this.ElementsInternal.Add(iconElem);
            this.ElementsInternal.Add(textElem);

            #endregion

            #region Commands
            // The paste command targets this collection and its owning instrument.
            this.CommandsInternal.Add(new BinarySignalsVariablePasteCommand(childColl, childCollInit.Owner));

            #endregion
        }

        #endregion

        /// <summary>
        /// Deselecting the collection node alone has no effect.
        /// </summary>
        public override void DeselectInternal()
        {
            // Not supported.
        }

        /// <summary>
        /// Passes true to the owner's Select, while Select below passes false; that flag is the
        /// only difference between adding to and replacing the selection.
        /// </summary>
        public override void AddToSelection()
        {
            childColl.Owner.Select(true);
        }

        public override void Select()
        {
            childColl.Owner.Select(false);
        }

        public override void OnDragEnter(System.Windows.Forms.DragEventArgs e)
        {
            // The casts assume the owner is a ConnectableInstrument whose connection object is a
            // PlotterConnectionObject; any other owner throws InvalidCastException here and in the
            // other drag handlers.
            base.OnDragEnter(e);
            ((PlotterConnectionObject)((ConnectableInstrument)childColl.Owner).ConnectionObjectInternal).OnBinarySignalCollDragEnter(childColl, e);
        }

        public override void OnDragOver(System.Windows.Forms.DragEventArgs e)
        {
            base.OnDragOver(e);
            ((PlotterConnectionObject)((ConnectableInstrument)childColl.Owner).ConnectionObjectInternal).OnBinarySignalCollDragOver(childColl, e);
        }

        public override void OnDragDrop(System.Windows.Forms.DragEventArgs e)
        {
            base.OnDragDrop(e);
            ((PlotterConnectionObject)((ConnectableInstrument)childColl.Owner).ConnectionObjectInternal).OnBinarySignalCollDragDrop(childColl, e);
        }

        public override void OnDragLeave(EventArgs e)
        {
            base.OnDragLeave(e);
            ((PlotterConnectionObject)((ConnectableInstrument)childColl.Owner).ConnectionObjectInternal).OnBinarySignalCollDragLeave(childColl, e);
        }
    }
}
