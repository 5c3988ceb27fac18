/*
 * Delivers ODF XML to two TCP servers, a main and a backup, and to two HTTP client wrappers. It
 * also manages the TCP links as a Castle startable component. Start opens both links and registers
 * keep-alive only when the user mode is Performance; in any other mode it calls Stop. Every send
 * first strips extended elements and one extended attribute. The TCP servers get only the stripped
 * text, while the HTTP wrappers receive both the full and the stripped message.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Castle.Core;
using MelbeVex.Infrastructure.Common.Connections;
using MelbeVex.Infrastructure.Common.Permissions;
using MelbeVex.Infrastructure.Event.Connections;

namespace MelbeVex.Odf.OdfHandling;

public class OdfTcpClient : IOdfTcpClient, IStartable
{
    private readonly ITcpClientHandler _backupConnection;
    private readonly IKeepAliveHandler  _backupKeepAliveHandler;
    private readonly IHttpOvtpClientWrapper  _httpOvtpClientWrapper;
    private readonly IHttpRestClientWrapper _httpRestClientWrapper;
    private readonly ITcpClientHandler  _mainConnection;
    private readonly IKeepAliveHandler  _mainKeepAliveHandler;
    private readonly IPermissionManagement _permissionManagement;

    public OdfTcpClient(
        ITcpClientHandler mainConnection,
        ITcpClientHandler backupConnection,
        IKeepAliveHandler mainKeepAliveHandler,
        IKeepAliveHandler backupKeepAliveHandler,
        IHttpOvtpClientWrapper httpOvtpClientWrapper,
        IHttpRestClientWrapper httpRestClientWrapper,
        IPermissionManagement permissionManagement)
    {
        _mainConnection = mainConnection;
        _mainConnection.SetConnectionName("OdfServer");
        // The STX and ETX control characters are set as the start and end markers of each message
        // on this connection; the backup gets the same.
        _mainConnection.MessageStart = "\u0002";
        _mainConnection.MessageEnd = "\u0003";
        _mainConnection.ConnectionType = ConnectionType.Odf;
        _backupConnection = backupConnection;
        _backupConnection.SetConnectionName("OdfServerBackup");
        _backupConnection.MessageStart = "\u0002";
        _backupConnection.MessageEnd = "\u0003";
        _backupConnection.ConnectionType = ConnectionType.Odf;
        _httpOvtpClientWrapper = httpOvtpClientWrapper;
        _httpRestClientWrapper = httpRestClientWrapper;
        _mainKeepAliveHandler = mainKeepAliveHandler;
        _backupKeepAliveHandler = backupKeepAliveHandler;
        _permissionManagement = permissionManagement;
    }

    public void Send (string message)
    {
        string messageWithoutExtendedOdf = GetMessageWithoutExtendedOdf(message);

        _mainConnection.Send(messageWithoutExtendedOdf);
        _backupConnection.Send(messageWithoutExtendedOdf);
        // The trailing false is what distinguishes this from SendOnlyMis, which passes true to
        // both wrappers.
        _httpOvtpClientWrapper.SendMessageToAllClients(message, messageWithoutExtendedOdf, new Dictionary<string, string>(), false);
        _httpRestClientWrapper.SendMessageToAllClients(message, messageWithoutExtendedOdf, false);
    }

    public void SendOnlyMis(string message)
    {
        string messageWithoutExtendedOdf = GetMessageWithoutExtendedOdf(message);

        _httpOvtpClientWrapper.SendMessageToAllClients(message, messageWithoutExtendedOdf, new Dictionary<string, string>(), true);
        _httpRestClientWrapper.SendMessageToAllClients(message, messageWithoutExtendedOdf, true);
    }

    public void Start()
    {
        // Outside Performance mode, connections are stopped and keep-alive is unregistered, so no
        // TCP link is opened.
        if (_permissionManagement.GetUserMode() != UserMode.Performance)
        {
            Stop();
            return;
        }

        _mainConnection.Start();
        // Keep-alive sends "?" and expects "!" at the given interval, with ReTry 3; the backup
        // connection is registered with identical settings.
        _mainKeepAliveHandler.Register(new KeepAliveDto
        {
            Interval = 10000,
            SendingMessage = "?",
            ReceivingMessage = "!",
            ReTry = 3,
            TcpClientHandler = _mainConnection,
        });


        _backupConnection.Start();
        _backupKeepAliveHandler.Register(new KeepAliveDto
        {
            Interval = 10000,
            SendingMessage = "?",
            ReceivingMessage = "!",
            ReTry = 3,
            TcpClientHandler = _backupConnection,
        });
    }

    public void Stop()
    {
        _mainConnection.Stop();
        _mainKeepAliveHandler.Unregister();

        _backupConnection.Stop();
        _backupKeepAliveHandler.Unregister();
    }
    
    private static string GetMessageWithoutExtendedOdf(string message)
    {
        XDocument messageXml = XDocument.Parse(message);

        // Walks descendants from last to first. Removing an element also removes its children,
        // which come later in document order and have already been visited, so indices below i
        // stay valid.
        for (int i = messageXml.Descendants().Count() - 1; i >= 0; i--)
        {
            XElement? element = messageXml.Descendants().ElementAtOrDefault(i);

            string? type = (string?) element?.Attribute("Type");

            // Contains is an ordinal, case-sensitive substring test, so a Type such as
            // "Foo_EXTENDED" matches. The whole element is dropped together with its children.
            if (type != null && type.Contains("_EXTENDED"))
            {
                element?.Remove();
                continue;
            }
                
            string? @class = (string?) element?.Attribute("Class");

            if (@class != null && @class.Contains("_EXTENDED"))
            {
                element?.Remove();
            }

            // Elements that are kept lose only this one attribute; other attributes whose names
            // contain _EXTENDED are left in place.
            element?.Attribute("TeamMemberOrder_EXTENDED")?.Remove();
        }
            
        return messageXml.ToString();
    }
}
