/*
 * Serial port setting: a port name and an int baud rate.
 */
namespace ServiceContracts.Led
{
    public class ComConnectionInformation
    {
        public virtual int BaudRate { get; set; }
        public virtual string PortName { get; set; }
    }
}
