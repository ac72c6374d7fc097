/*
 * Keeps one static NewMouseEntity list shared across the whole program.
 */
using System.Collections.Generic;
using Common;
namespace MG400
{
    public class RelatedData
    {
        public RelatedData()
        {

        }
        /// <summary>
        /// Static, so all callers share this one list.
        /// </summary>
        public static List<NewMouseEntity> _myUpdateList = new List<NewMouseEntity>();
    }
}
