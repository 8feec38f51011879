/*
 * Pairs a pending web request with the callback for its string result and an initially empty text
 * buffer.
 */
using UnityEngine;
using System;
using LitJson;
using System.Net;


internal struct HttpGetStringQueueInfo
{
	public WebRequest request;
	public Action<string> action;
	public string html;

	public HttpGetStringQueueInfo(WebRequest rs , Action<string> a)
	{
		action = a;
		request = rs;
		html = string.Empty;
	}
}
