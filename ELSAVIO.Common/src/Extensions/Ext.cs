/*
 * Extension helpers that split an array into chunks, fill a new DataRow from values, and replace
 * the first match in a string.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using ELSAVIO.Common.Logging;
using Newtonsoft.Json;
using System.Collections.Concurrent;


namespace ELSAVIO.Common.Extensions
{
   public static class Ext
   {
      /// <summary>
      /// Runs lazily. The float division counts a final partial chunk, so 10 items in chunks of 4
      /// give 4, 4 and 2. A size of 0 never ends for a non-empty array.
      /// </summary>
      public static IEnumerable<IEnumerable<T>> Split<T>(this T[] array, int sizeOfChunk)
      {
         for (var i = 0; i < (float)array.Length / sizeOfChunk; i++)
            yield return array.Skip(i * sizeOfChunk).Take(sizeOfChunk);
      }

      /// <summary>
      /// "typecheck-safe" wrapper for DataTable.NewRow()
      /// </summary>
      /// <param name="anItemArray">"Object" is the only datatype supported by DataRows.ItemArray</param>
      public static DataRow NewRow(this DataTable aDataTable, Object[] anItemArray)
      {
         // The row takes the table's schema but is not added to Rows.
         DataRow aDataRow = aDataTable.NewRow();
         aDataRow.ItemArray = anItemArray.Clone() as Object[];
         return aDataRow;
      }

      public static string ReplaceFirst( this string aString, string oldString, string newString )
      {
         // IndexOf is culture-sensitive here. For example, "a.b.c" with "." replaced by "-" gives
         // "a-b.c".
         int pos = aString.IndexOf( oldString );
         if (pos >= 0)
         {
            return aString.Substring(0, pos) + newString + aString.Substring( pos + oldString.Length );
         }
         else
            return aString;
      }

   }
}
