/*
 * Fills the attached UILabel at start with the channel name and the package version from GSDK.
 */
using UnityEngine;
using System.Collections;
using GSDKUnityLib;

public class setVersion : MonoBehaviour {
	// Use this for initialization
	void Start () {
		string path = DataManager.GetInstance().BundleDatePath("Version.txt");
			GetComponent<UILabel>().text = GSDK.Instance.GSDKChannelName+"版本"+GSDK.Instance.PackageVersionName;

	}

	/// <summary>
	/// Loads a text file and shows its content as the version after the channel name.
	/// </summary>
	IEnumerator DownLoadTxT(string path)
	{
		WWW www=new WWW(path); 
		
		yield return www;
		if(www.isDone)
		{
			GetComponent<UILabel>().text = GSDK.Instance.GSDKChannelName+"版本"+www.text;
		}
	}
}
