/*
 * On start, sends one blocking GET to url, going through a proxy built from proxyHost and
 * proxyPort when proxyState is set, and logs the body.
 */
using UnityEngine;
using System.Net;

public class HttpProxy : MonoBehaviour
{

	WebProxy myProxy;
	public bool proxyState = true;
	public string proxyHost = "203.0.113.28";
	public int proxyPort = 10011;
	public string url = "xxx";


	void Start()
	{
		myProxy = new WebProxy (proxyHost, proxyPort);

		HttpWebRequest mywebReq = (HttpWebRequest)HttpWebRequest.Create (url);
		if (proxyState) {
			//设置用到的代理服务器
			mywebReq.Proxy = myProxy;
		}else{
			//不适用代理服务器
			mywebReq.Proxy = null;
		}
		// GetResponse blocks Start until the server answers; the body is then read whole as UTF-8.
		HttpWebResponse response = (HttpWebResponse)mywebReq.GetResponse ();
		System.IO.Stream streamResponse = response.GetResponseStream ();
		System.IO.StreamReader sreader = new System.IO.StreamReader (streamResponse, System.Text.Encoding.UTF8);
		string strResult = sreader.ReadToEnd ();
		streamResponse.Close ();
		Debug.Log (strResult);
	}

	void Update()
	{
	}

}
