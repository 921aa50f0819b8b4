using System.Drawing;
using System.Windows.Forms;

namespace torneTec.Visualization.Instruments.Adapter.DragAndDrop
{
    /// <summary>
    /// The helper class contains the methodes for the drag image.
    /// </summary>
    public class DragImageHelper
    {
        private ImageList m_ImageListDrag;
        private int m_ImageIndex;
        private InstrumentCOMAdapterPlotter m_Owner;

        /// <summary>
        /// Initializes a new instance of the DragImageHelper class.
        /// </summary>
        /// <param name="owner"></param>
        public DragImageHelper(InstrumentCOMAdapterPlotter owner)
        {
            m_Owner = owner;
            m_ImageListDrag = new ImageList();
        }

        /// <summary>
        /// Creates the imagelist for the drag image.
        /// </summary>
        private void CreateImageList()
        {
            // Both bitmaps are loaded from the resources on every call, and the image size is taken
            // from the first one, so the second one is expected to match it.
            Image bmpPlus = Properties.Resources.DragImagePlus;
            Image bmpMinus = Properties.Resources.DragImageMinus;

            m_ImageListDrag.ImageSize = bmpPlus.Size;
            m_ImageListDrag.Images.Add(bmpPlus);
            m_ImageListDrag.Images.Add(bmpMinus);
        }

        /// <summary>
        /// This methode is called from DragEnterEvent.
        /// </summary>
        /// <param name="imageIndex"></param>
        /// <param name="pos"></param>
        public void DragEnter(int imageIndex, Point pos)
        {
            m_ImageIndex = imageIndex;
            // The image list is rebuilt on each drag enter; DragDrop or DragLeave clears it again,
            // so the calls are meant to come in pairs.
            CreateImageList();

            DragImageAPIHelper.ImageList_BeginDrag(m_ImageListDrag.Handle, imageIndex, 0, 0);
            DragImageAPIHelper.ImageList_DragEnter(m_Owner.InstrumentContainer.ContainerWindow.WindowHandle, pos.X, pos.Y);
        }

        /// <summary>
        /// This methode is called from DragOverEvent.
        /// </summary>
        /// <param name="imageIndex"></param>
        /// <param name="pos"></param>
        public void DragOver(int imageIndex, Point pos)
        {
            // A different image index means the drag image has to be restarted with the new image;
            // the same index only moves the existing image.
            if (m_ImageIndex != imageIndex)
            {
                m_ImageIndex = imageIndex;
                DragImageAPIHelper.ImageList_EndDrag();
                DragImageAPIHelper.ImageList_BeginDrag(m_ImageListDrag.Handle, imageIndex, 0, 0);
                DragImageAPIHelper.ImageList_DragEnter(m_Owner.InstrumentContainer.ContainerWindow.WindowHandle, pos.X, pos.Y);
            }
            else
            {
                DragImageAPIHelper.ImageList_DragMove(pos.X, pos.Y);
            }
        }

        /// <summary>
        /// This methode is called from DragDropEvent.
        /// </summary>
        public void DragDrop()
        {
            DragImageAPIHelper.ImageList_EndDrag();
            m_ImageListDrag.Images.Clear();
        }

        /// <summary>
        /// This methode is called from DragLeaveEvent.
        /// </summary>
        public void DragLeave()
        {
            // The drag image is hidden and the drag ended, and the image list is cleared as in
            // DragDrop, so the next DragEnter starts afresh.
            DragImageAPIHelper.ImageList_DragLeave(m_Owner.InstrumentContainer.ContainerWindow.WindowHandle);
            DragImageAPIHelper.ImageList_EndDrag();
            m_ImageListDrag.Images.Clear();
        }
    }
}
