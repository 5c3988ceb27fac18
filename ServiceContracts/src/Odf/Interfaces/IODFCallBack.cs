/*
 * Callback raised with the header of each newly created ODF message.
 */
using ServiceContracts.Odf.Models;

namespace ServiceContracts.Odf.Interfaces
{
    public interface IOdfCallBack
    {
        #region Public Methods

        void OdfMessageCreated(OdfMessageHeader messageHeader);

        #endregion
    }
}
