/*
 * Provides the framed TCP transport shared by the chat and function sockets, and the callback type
 * they reply through. Connect starts a background thread that connects, flushes the text Send has
 * queued, and reads frames into m_Inbox. Update drains m_Inbox on the main thread and calls
 * OnReceive, so subclass handlers run on Unity's thread. A null inbox entry marks a dropped
 * connection and leads to Close, then OnDisconnect.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using LitJson;
using UnityEngine;

namespace CHSocket
{
    /// <summary>回调：服务器回复的JSON文本（[{"detail":{...}}]），或失败时的错误文本</summary>
    public delegate void CallBackData(string content);
    /// <summary>成功回调之后（或请求发出之前）调用</summary>
    public delegate void CallAfterFun();

    /// <summary>
    /// 一个请求或推送的处理者：委托，或物体加方法名（SendMessage）
    /// </summary>
    public class CallBack
    {
        public GameObject obj;
        public string func, failFunc;
        public CallBackData success, fail;
        public CallAfterFun after;

        /// <summary>回复 [{"error":"..."}] 交给失败处理，其余交给成功处理，然后调用after</summary>
        public void Reply(string content, string error = null)
        {
            // Content is checked only when no error was passed in; content that is not JSON counts
            // as success because the parse exception is swallowed.
            if (error == null)
            {
                try
                {
                    JsonData data = JsonMapper.ToObject(content);
                    // Example: [{"error":"x"}] sets error to x, while [{"detail":{}}] or [] stays
                    // a success.
                    if (data.IsArray && data.Count > 0 && data[0].IsObject && ((IDictionary)data[0]).Contains("error"))
                        error = data[0]["error"].ToString();
                }
                catch (Exception) { }
            }
            if (error != null)
            {
                // Failure goes to the fail delegate first, then failFunc through SendMessage, then
                // a warning; after is not called on failure.
                if (fail != null) fail(error);
                else if (obj != null && !string.IsNullOrEmpty(failFunc)) obj.SendMessage(failFunc, error);
                else Debug.LogWarning("request failed: " + error);
                return;
            }
            // The success delegate takes priority over SendMessage; after runs even when neither
            // success handler is set.
            if (success != null) success(content);
            else if (obj != null && !string.IsNullOrEmpty(func)) obj.SendMessage(func, content);
            if (after != null) after();
        }
    }

    /// <summary>
    /// TCP长连接：每帧为4字节大端长度加UTF-8 JSON文本。读线程收包，主线程在Update中分发。
    /// 只连接给定的地址。
    /// </summary>
    public class CHSocket : MonoBehaviour
    {
        /// <summary>
        /// The current connection; the reader thread compares its own client with it to tell
        /// whether it has been replaced.
        /// </summary>
        TcpClient m_Client;
        NetworkStream m_Stream;
        /// <summary>
        /// Filled by the reader thread and drained by Update, both under lock(m_Inbox).
        /// </summary>
        readonly Queue<string> m_Inbox = new Queue<string>();
        /// <summary>
        /// Text sent before the stream exists. Its lock also guards m_Stream, which is read and
        /// written only under lock(m_Outbox).
        /// </summary>
        readonly List<string> m_Outbox = new List<string>();
        /// <summary>
        /// Set as soon as Connect starts, so IsOpen is already true while the connection is still
        /// being made.
        /// </summary>
        bool m_Open;

        public bool IsOpen { get { return m_Open; } }

        protected void Connect(string ip, int port)
        {
            // Closes any previous connection first, so its reader thread sees it was replaced and
            // does not report a drop.
            Close();
            m_Open = true;
            // The thread uses this local client, not the field, so a later Connect or Close cannot
            // redirect it.
            TcpClient client = m_Client = new TcpClient();
            string label = name + " " + ip + ":" + port;
            new Thread(() =>
            {
                try
                {
                    client.Connect(ip, port);
                    // Queued text is flushed under the same lock Send uses, so nothing sent
                    // meanwhile can overtake it.
                    lock (m_Outbox)
                    {
                        m_Stream = client.GetStream();
                        foreach (string text in m_Outbox) Write(text);
                        m_Outbox.Clear();
                    }
                    NetworkStream stream = client.GetStream();
                    byte[] head = new byte[4];
                    while (Read(stream, head))
                    {
                        // Big-endian length: header bytes 00 00 01 02 give a body of 258 bytes.
                        byte[] body = new byte[(head[0] << 24) | (head[1] << 16) | (head[2] << 8) | head[3]];
                        if (!Read(stream, body)) break;
                        lock (m_Inbox) m_Inbox.Enqueue(Encoding.UTF8.GetString(body));
                    }
                }
                catch (Exception e)
                {
                    // Errors are logged only for the connection that is still current; a socket
                    // shut by Close ends quietly.
                    if (client == m_Client) Debug.LogWarning(label + " " + e.Message);
                }
                // 不是自己关的：交给主线程处理断线
                if (client == m_Client) lock (m_Inbox) m_Inbox.Enqueue(null);
            }) { IsBackground = true }.Start();
        }

        static bool Read(NetworkStream stream, byte[] buf)
        {
            // Loops until buf is full because a read may return fewer bytes than asked; a read of
            // 0 means the peer closed, which returns false.
            for (int n = 0, r; n < buf.Length; n += r)
                if ((r = stream.Read(buf, n, buf.Length - n)) <= 0) return false;
            return true;
        }

        void Write(string text)
        {
            byte[] body = Encoding.UTF8.GetBytes(text);
            byte[] frame = new byte[body.Length + 4];
            // Writes the body length as a 4-byte big-endian header, the same layout the reader
            // thread parses.
            frame[0] = (byte)(body.Length >> 24); frame[1] = (byte)(body.Length >> 16); frame[2] = (byte)(body.Length >> 8); frame[3] = (byte)body.Length;
            body.CopyTo(frame, 4);
            m_Stream.Write(frame, 0, frame.Length);
        }

        /// <summary>未连上时先排队，连上后按序发出</summary>
        public void Send(string text)
        {
            lock (m_Outbox)
            {
                // Before the stream exists the text is queued. A write failure is only logged, and
                // the text is not retried.
                if (m_Stream == null) m_Outbox.Add(text);
                else try { Write(text); } catch (Exception e) { Debug.LogWarning(name + " send: " + e.Message); }
            }
        }

        protected virtual void OnReceive(string text) { }
        protected virtual void OnDisconnect() { }

        protected virtual void Update()
        {
            while (true)
            {
                string text;
                lock (m_Inbox)
                {
                    // Returns once the inbox is empty, so everything queued so far is handled
                    // within one frame.
                    if (m_Inbox.Count == 0) return;
                    text = m_Inbox.Dequeue();
                }
                // Null is the reader thread's drop marker. Close runs before OnDisconnect, so
                // handlers see IsOpen false and can reconnect.
                if (text == null) { Close(); OnDisconnect(); continue; }
                // An exception in one handler is logged and does not stop later messages.
                try { OnReceive(text); }
                catch (Exception e) { Debug.LogError(name + " receive: " + e); }
            }
        }

        public void Close()
        {
            m_Open = false;
            lock (m_Outbox)
            {
                // 先清m_Client再关：读线程见到的已不是自己的连接，不报断线
                TcpClient client = m_Client;
                m_Client = null;
                if (client != null) client.Close();
                // With m_Stream cleared, later Send calls queue again until the next connection;
                // text still queued for the old one is discarded.
                m_Stream = null;
                m_Outbox.Clear();
            }
        }

        /// <summary>
        /// Destroying the object closes the connection, which ends the reader thread's blocking
        /// read.
        /// </summary>
        protected virtual void OnDestroy() { Close(); }

        protected static T Create<T>(ref T instance) where T : CHSocket
        {
            if (instance == null)
            {
                // The first call builds a GameObject named after the type that survives scene
                // loads; later calls return the stored component.
                GameObject go = new GameObject(typeof(T).Name);
                DontDestroyOnLoad(go);
                instance = go.AddComponent<T>();
            }
            return instance;
        }
    }
}
