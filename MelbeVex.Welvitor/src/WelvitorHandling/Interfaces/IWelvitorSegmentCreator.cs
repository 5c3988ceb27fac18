namespace MelbeVex.Welvitor.WelvitorHandling.Interfaces
{
    public interface IWelvitorSegmentCreator
    {
        /// <summary>
        /// Computes the segment messages
        /// </summary>
        /// <param name="messageType">The WelvitorMessageType to create</param>
        /// <param name="useCache">use of MelbeVexCache</param>
        void Compute(WelvitorMessageType messageType, bool useCache);
    }
}
