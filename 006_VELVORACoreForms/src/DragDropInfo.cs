/*
 * Property bag holding drag and drop positions plus a free tag.
 */
namespace VELVORA.Core.Forms {
    public class DragDropInfo : IDragDropInfo{

        public int DragPosition { get; set; }
        public int DropPosition { get; set; }
        public object Tag { get; set; }
    }    
}
