/*
 * Keeps an offset between the local clock and a server's timestamp in seconds, and converts
 * between DateTime and epoch seconds. GetServerTimeForPHP issues an asynchronous HTTP GET through
 * GetForHttp. GetResponseCallback reads the response on a worker thread and queues it, and the
 * action only runs when Update drains the queue, so Update must be called regularly. Results land
 * in the static fields serverTime, delideta and hasGetTureTime.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Net;
using System.IO;
using System.Text;
using System.Collections.Generic;
using System.Collections.Concurrent;

public class GetSeverTime
{
	private static GetSeverTime _instance = new GetSeverTime ();

	public static GetSeverTime GetInstance ()
	{
		return _instance;
	}
	public static string base_url = "http://catfightapi2.example/";
	public static string get_server_time = "api/gettimestamp";
	/// <summary>
	/// Stays -1 until a request finishes; after a failure it holds the local seconds.
	/// </summary>
	public static int serverTime = -1;

	/// <summary>
	/// Holds server seconds minus local seconds, since both branches below give that sign. Local
	/// 1000 and server 1010 give 10; local 1010 and server 1000 give -10. It stays 0 on the
	/// internal network or after a failure.
	/// </summary>
	public static int delideta = 0;
	public static bool hasGetTureTime = false;

	/// <summary>
	/// Returns plain local time, without delideta applied.
	/// </summary>
	public DateTime GetTime ()
	{
		DateTime startTime = DateTime.Now;
		return startTime;
	}


	// Filled on the worker threads of the answers, emptied on the main thread: a queue safe across threads.
	ConcurrentQueue<HttpGetStringQueueInfo> httpgetstringqueue = new ConcurrentQueue<HttpGetStringQueueInfo> ();

	/// <summary>
	/// Runs the queued actions on the calling thread, handling all pending results in one call.
	/// </summary>
	public void Update ()
	{
		HttpGetStringQueueInfo info;
		while (httpgetstringqueue.TryDequeue (out info)) {
			info.action (info.html);
		}
	}

	public void GetServerTimeForPHP ()
	{
		// The internal network skips the request, so serverTime and hasGetTureTime keep their
		// current values.
		if (GameManager.IsInternalNetworkPlatform) {
			delideta = 0;
			return;
		}
		string url = base_url + get_server_time;
		GetForHttp (url, new Action<string> ((string doc) => {
			int dataTmp = -1;
			// The body must be a bare integer. The "Error" text set on failure, and any other
			// body, take the fail branch.
			bool isSuccess = int.TryParse (doc, out dataTmp);
			if (isSuccess) {
				serverTime = dataTmp;
				hasGetTureTime = true;
				delideta = ConvertDateTimeInt (DateTime.Now) - serverTime;
				if (delideta > 0) {
					delideta = -delideta;
				} else {
					delideta = Mathf.Abs (delideta);
				}
				GetTime ();
				Debug.Log ("---getServerTime Success-----=  " + delideta);
			} else {
				hasGetTureTime = false;
				serverTime = ConvertDateTimeInt (DateTime.Now);
				delideta = 0;
				Debug.Log ("---getServerTime fail-----");
			}
			
		}));
	}

	public void GetForHttp (string url, Action<string> action)
	{
		WebRequest wRequest = WebRequest.Create (url);
		// The timeout is 5000 milliseconds. A timeout surfaces as an exception from EndGetResponse
		// and ends in the catch below.
		wRequest.Timeout = 5000;
		wRequest.BeginGetResponse (new AsyncCallback (GetResponseCallback), new HttpGetStringQueueInfo (wRequest, action));
	}

	private void GetResponseCallback (IAsyncResult asyncResult)
	{
		HttpGetStringQueueInfo info = (HttpGetStringQueueInfo)asyncResult.AsyncState;
		try {
			WebRequest req = info.request;
			WebResponse response = req.EndGetResponse (asyncResult);
			Stream stream = response.GetResponseStream ();
			StreamReader reader = new StreamReader (stream, Encoding.UTF8);
			string retString = reader.ReadToEnd ();
			stream.Close ();
			info.html = retString;
			// The main thread's Update (from GameManager) runs the action, not this worker thread.
			httpgetstringqueue.Enqueue (info);
		} catch (Exception ex) {
			// The action still runs, with "Error" in place of the body.
			info.html = "Error";
			httpgetstringqueue.Enqueue (info);
			Debug.Log (ex.Message);
		}
	}

	/// <summary>
	/// Counts seconds since the Unix epoch taken in the local time zone, truncating fractions.
	/// ConvertIntDateTime reverses it.
	/// </summary>
	public static int ConvertDateTimeInt (DateTime time)
	{
		DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime (new DateTime (1970, 1, 1));
		return (int)(time - startTime).TotalSeconds;
	}

	public static DateTime ConvertIntDateTime (int d)
	{
		DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime (new DateTime (1970, 1, 1)).AddSeconds (d);
		return startTime;
	}

}
