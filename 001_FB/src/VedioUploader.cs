/*
 * Uploads local files by HTTP PUT. Upload reads the whole file on a thread-pool worker, sends it
 * through WebClient.OpenWrite, and queues an UploadResult that the caller drains one at a time
 * through Update. Upload2 starts UploadFileAsync, records the client under a new id and, on
 * completion, removes that entry and reports success with the response text, or the error, through
 * SendLuaMessage. The queue and the map are locked because worker and completion code can touch
 * them off the calling thread.
 */
using UnityEngine;
using System.Threading;
using System.IO;
using System.Collections.Generic;
using System;
using System.Net;

public static class VedioUploader
{
    /// <summary>
    /// Marks a completed client that has no recorded id; real ids start at 1 because idGen is
    /// incremented before use.
    /// </summary>
    public const int invalidID = -1;
    static int idGen = 0;
    static Dictionary<WebClient, int> clientIDMap = new Dictionary<WebClient, int>();

    public class UploadResult
    {
        public bool ok;
        public string filePath;
        public object result;
        public string url_id;
    }
    static Queue<UploadResult> uploadResults = new Queue<UploadResult>();

    /// <summary>
    /// Returns null when nothing is queued, and at most one result per call, so it must be polled
    /// until it returns null to drain all results.
    /// </summary>
    public static UploadResult Update()
    {
        UploadResult re = null;
        lock (uploadResults) {
            if (uploadResults.Count > 0) {
                re = uploadResults.Dequeue();
            }
        }
        return re;
    }

    /// <summary>
    /// Null headers are allowed. The client, url, path and id are packed into an object array in
    /// that order, and UploadInternal reads them back by position.
    /// </summary>
    public static void Upload(string url, string filePath, Dictionary<string, string> headers, string url_id)
    {
        WebClient c = new WebClient();
        // Authenticate with destination server
        c.Credentials = CredentialCache.DefaultCredentials;

        if (headers != null) {
            foreach (var kvp in headers) {
                c.Headers[kvp.Key] = kvp.Value;
            }
        }

        // Send to server as binary data
        ThreadPool.QueueUserWorkItem(UploadInternal, new object[] { c, url, filePath, url_id});
    }    

    private static void UploadInternal(object state)
    {
        // Indices 0 to 3 must match the packing order in Upload.
        object[] objs = state as object[];
        WebClient wb = objs[0] as WebClient;
        string url = objs[1] as string;
        string filePath = objs[2] as string;
        string url_id = objs[3] as string;
        UploadResult re = new UploadResult();
        re.filePath = filePath;
        re.url_id = url_id;
        try {
            FileStream fs = new FileStream(filePath, FileMode.Open, FileAccess.Read);
            BinaryReader br = new BinaryReader(fs);
            // The whole file is loaded into memory. A length above int.MaxValue makes
            // Convert.ToInt32 throw, which the catch below records.
            byte[] data = br.ReadBytes(Convert.ToInt32(fs.Length));
            Stream stream = wb.OpenWrite(url, "PUT");
            Debug.Log("canwrite: " + stream.CanWrite);
            if (stream.CanWrite) {
                stream.Write(data, 0, data.Length);
            }

            stream.Flush();
            stream.Close();
            fs.Close();
            // Reached only after every step succeeds. Any exception leaves ok false and stores the
            // exception in result.
            re.ok = true;
        }
            
        catch (Exception e) {
            re.result = e;
        }        

        // A result is queued on both success and failure, so each Upload yields exactly one
        // result.
        lock (uploadResults) {
            uploadResults.Enqueue(re);
        }
    }
    /// <summary>
    /// Streams the file into a non-chunked PUT 4096 bytes at a time. It returns true only for a 200
    /// or 201 response, and logs and returns false on any exception.
    /// </summary>
    private static bool UploadPPP(string localFile, string uploadUrl, Dictionary<string, string> headers)
    {
        HttpWebRequest httpReq = (HttpWebRequest)WebRequest.Create(uploadUrl);


        try {
            httpReq.Method = "PUT";
            httpReq.AllowWriteStreamBuffering = true;
            httpReq.Credentials = System.Net.CredentialCache.DefaultCredentials;

            // Indicate you are sending all data at once
            httpReq.SendChunked = false;

            httpReq.KeepAlive = false;

            // Write file content into stream
            Stream sout = httpReq.GetRequestStream();
            FileStream fs = new FileStream(localFile, FileMode.Open, FileAccess.Read);

            byte[] buffer = new byte[4096];
            int dataRead = fs.Read(buffer, 0, buffer.Length);
            // Read returns 0 at end of file, which ends the copy.
            while (dataRead > 0) {
                sout.Write(buffer, 0, dataRead);
                dataRead = fs.Read(buffer, 0, buffer.Length);
            }

            sout.Close();
            fs.Close();

            // Get back HTTP response
            HttpWebResponse httpResp = (HttpWebResponse)httpReq.GetResponse();
            if (httpResp.StatusCode != HttpStatusCode.OK && httpResp.StatusCode != HttpStatusCode.Created) {
                Debug.LogError("Couldn't upload file");
                return false;
            }
        } catch (Exception ex) {
            Debug.LogError(ex);
            return false;
        }
        return true;
    }
    /// <summary>
    /// Each call returns the next id, so the first returns 1 and the second returns 2. The upload
    /// continues in the background.
    /// </summary>
    public static int Upload2(string url, string filePath, Dictionary<string, string> headers)
    {
        ++idGen;
        WebClient c = new WebClient();
        if (headers != null) {
            foreach (var kvp in headers) {
                c.Headers[kvp.Key] = kvp.Value;
                Debug.Log(kvp.Key);
            }
        }
        c.UploadFileCompleted += OnUploadComplete;
        lock (clientIDMap) {
            // Recorded before the upload starts, so the completion handler can find the client.
            clientIDMap[c] = idGen;
        }
        Debug.Log(filePath);
        Debug.Log(url);
        c.UploadFileAsync(new Uri(url), "PUT", filePath);

        return idGen;
    }

    private static void OnUploadComplete(object sender, UploadFileCompletedEventArgs e)
    {
        int id = 0;
        lock (clientIDMap) {
            // An unknown sender gets invalidID, and nothing is reported for it.
            if (!clientIDMap.TryGetValue(sender as WebClient, out id)) {
                id = invalidID;
            }
            // Removed so each client is reported once and not kept in the map.
            clientIDMap.Remove(sender as WebClient);
        }
        if (id != invalidID) {
            if (e.Error != null) {
                Debug.Log(e.Error.Message);
                SendLuaMessage("UploadVideoFailed", e.Error, null);
            } else {
                // The server's response bytes are decoded as UTF-8 text.
                SendLuaMessage("UploadVideoSuccess", id, System.Text.Encoding.UTF8.GetString(e.Result));
            }
        }
    }

    /// <summary>
    /// Only writes the key and both values to the log.
    /// </summary>
    static void SendLuaMessage(string key, object v1 = null, object v2 = null)
    {
        Debug.LogFormat("{0}, {1}, {2}", key, v1, v2);
    }
}
