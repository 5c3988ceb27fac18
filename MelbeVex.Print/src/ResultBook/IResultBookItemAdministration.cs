/*
 * Reads the current result book items and saves a replacement list of them.
 */
using System.Collections.Generic;

namespace MelbeVex.Print.ResultBook
{
    public interface IResultBookItemAdministration
    {
        List<ResultBookItem> GetResultBookItems();

        void SaveResultBookItems(List<ResultBookItem> resultBookItemList);
    }
}
