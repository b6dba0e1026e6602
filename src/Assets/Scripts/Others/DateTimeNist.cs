/*
 * Fetches the current time from a remote time server with one synchronous GET request, with a 2000
 * ms timeout and no caching, and converts it to a local DateTime. The Now getter reads the
 * response body, pulls the number from its time attribute and treats it as microseconds since the
 * Unix epoch. DateTime.MinValue is returned when the request fails, the status is not OK or the
 * number cannot be parsed.
 */
using UnityEngine;
using System;
using System.Net;
using System.Text.RegularExpressions;
using System.IO;

public class DateTimeNist {
	public DateTimeNist(){}
	public static DateTime Now{
		get{
			DateTime userTime = DateTime.MinValue;
			HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create ("http://nist.time.gov/actualtime.cgi?lzbc=siqm9b");
			webRequest.Method = "GET";
			webRequest.Accept = "text/html, application/xhtml+xml, */*";
			webRequest.UserAgent = "Mozilla/5.0 (compatible; MSIE 10.0; Windows NT 6.1; Trident/6.0)";
			webRequest.ContentType = "application/x-www-form-urlencoded";
			webRequest.CachePolicy = new System.Net.Cache.RequestCachePolicy (System.Net.Cache.RequestCacheLevel.NoCacheNoStore);
			webRequest.Timeout = 2000;
			try {
				using (HttpWebResponse webResponse = (HttpWebResponse)webRequest.GetResponse ()) {
					if (webResponse.StatusCode == HttpStatusCode.OK) {
						using (StreamReader stream = new StreamReader (webResponse.GetResponseStream ())) {
							string html = stream.ReadToEnd ();
							string time = Regex.Match (html, @"(?<=\btime="")[^""]*").Value;
							// An empty regex match makes Convert.ToInt64 throw FormatException;
							// the value is taken as microseconds, so time="2500000" gives 2500 ms.
							double milliseconds = Convert.ToInt64 (time) / 1000.0;
							// The epoch DateTime has unspecified kind, which ToLocalTime treats as
							// UTC.
							userTime = new DateTime (1970, 1, 1).AddMilliseconds (milliseconds).ToLocalTime ();
						}
					}
				}
			} catch (FormatException e) {
				Debug.Log ("errres.ResponseUri" + e.Message);
			} catch (WebException e) {
				if (e.Status == WebExceptionStatus.ProtocolError) {
					HttpWebResponse res = (HttpWebResponse)e.Response;
					Debug.Log ("errres.ResponseUri" + res.ResponseUri);
					Debug.Log (res.StatusCode + ":" + res.StatusDescription);
				} else {
					Debug.Log ("errres.ResponseUri" + e.Message);
				}
			}
			return userTime;
		}
	}
}
