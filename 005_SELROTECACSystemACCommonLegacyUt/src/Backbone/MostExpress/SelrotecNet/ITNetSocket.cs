/*
 * Contract for a socket wrapper that exchanges TNetMessage objects, offers plain and compressed
 * sends, exposes received and sent counts, carries a caller-set UserObject and raises events on
 * receive, send, start and end.
 */
using System;

namespace SELROTEC.ACSystem.ACCommon.LegacyUtil.Backbone.MostExpress.SelrotecNet {
  public interface ITNetSocket {
    void Close();

    TNetMessage Receive();

    int SendCompress(TNetMessage message);

    int Send(TNetMessage message);

    void StartSocket();

    void EndSocket();

    void SendDummyRecord();

    void SendErrorMessage(String sendMessage);

    System.Net.Sockets.Socket Socket { get; set; }

    Int32 ReceivedCount { get; }

    Int32 SentCount { get; }

    Object UserObject { get; set; }

    event EventHandler<SelrotecSocketEventArgs> OnReceive;
    event EventHandler<SelrotecSocketEventArgs> OnSend;
    event EventHandler<SelrotecSocketEventArgs> OnStart;
    event EventHandler<SelrotecSocketEventArgs> OnEnd;
  }
}
