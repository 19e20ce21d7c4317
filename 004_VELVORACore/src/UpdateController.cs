/*
 * Counts nested BeginUpdate and EndUpdate calls; IsUpdating is true until each Begin is matched,
 * and surplus EndUpdate calls leave the count at zero.
 */
namespace VELVORA.Core
{
    public class UpdateController
    {
        private int updateCount;
        
        public void BeginUpdate()
        {
            updateCount ++;
        }
        
        public void EndUpdate()
        {
            if(IsUpdating()) 
                updateCount--;
        }
        
        public bool IsUpdating()
        {
            return updateCount > 0;
        }
    }
}
