using System.Collections.Generic;
using System.Linq;

namespace WPFPropertiesPanel
{
   /// <summary>
   /// This helper class encapsulates all the logic for determining if two lists contain the same data. The resut of this
   /// comparison is useful for determining if we should rebind some data in the Properties Panel.
   /// </summary>
   public static class ListContentComparer
   {
      /// <summary>
      /// Two lists count as the same only when both exist and hold equal items in the same order.
      /// </summary>
      public static bool IsSameList<T>(List<T> oldList, List<T> newList)
      {
         // Null on either side, even both, counts as different, so callers rebind rather than
         // skip.
         if (oldList == null || newList == null)
            return false;

         // The same items in another order count as different.
         return oldList.SequenceEqual(newList);
      }
   }
}
