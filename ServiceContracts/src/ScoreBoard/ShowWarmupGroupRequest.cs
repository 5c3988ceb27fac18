/*
 * Shows one warmup group and start number, both ints, for a result system code.
 */
namespace ServiceContracts.ScoreBoard
{
    public class ShowWarmupGroupRequest
    {
        public string ResultSystemCode { get; set; }
        public int WarmupGroupNumber { get; set; }
        public int StartNumber { get; set; }
    }
}
