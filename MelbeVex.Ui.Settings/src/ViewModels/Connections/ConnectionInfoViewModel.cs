/*
 * Holds the display state of one backend connection for a list row. ConnectionInfo, Count, IsAlive
 * and IsConnected raise change notification under their own names when set. ConnectionId and Name
 * are plain properties that notify nothing, and ConnectionsStateViewModel uses them as lookup
 * keys.
 */
using DevExpress.Mvvm;

namespace MelbeVex.Ui.Settings.ViewModels.Connections
{
    public class ConnectionInfoViewModel : BindableBase
    {
        private string _connectionInfo;
        private string _count;
        private bool _isAlive;
        private bool _isConnected;

        public string ConnectionId { set; get; }

        public string ConnectionInfo
        {
            set
            {
                _connectionInfo = value;
                RaisePropertyChanged();
            }
            get { return _connectionInfo; }
        }

        public string Count
        {
            set
            {
                _count = value;
                RaisePropertyChanged();
            }
            get { return _count; }
        }

        public bool IsAlive
        {
            set
            {
                _isAlive = value;
                RaisePropertyChanged();
            }
            get { return _isAlive; }
        }

        public bool IsConnected
        {
            set
            {
                _isConnected = value;
                RaisePropertyChanged();
            }
            get { return _isConnected; }
        }

        public string Name { set; get; }
    }
}
