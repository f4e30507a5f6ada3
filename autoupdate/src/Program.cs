/*
 * Asks an update server about a version string and hands back the server's reply text.
 * versionChecker sends the given string as a URL-encoded POST body to versionchecker.php under the
 * UpdateServer app setting. Any failure is swallowed and yields an empty string, including an
 * error status, which makes GetResponse throw.
 */
using System;
using System.Configuration;
using System.IO;
using System.Net;
using System.Text;

namespace autoupdate
{
    //VERSION CHECKER WITH WEBPAGE
    class Program
    {
        public string versionChecker(string postVID)
        {
            string result = string.Empty;
            try
            {
                byte[] bytes = System.Text.Encoding.UTF8.GetBytes(postVID);
                string target = ConfigurationManager.AppSettings["UpdateServer"] + "/versionchecker.php";
                var webRequest = (HttpWebRequest)WebRequest.Create(target);
                webRequest.Method = "POST";
                webRequest.ContentType = "application/x-www-form-urlencoded";
                // ContentLength must be the UTF-8 byte count, not the character count, and has to
                // be set before the request stream is opened.
                webRequest.ContentLength = bytes.Length;
                HttpWebResponse webResponse;
                using (var reqStream = webRequest.GetRequestStream())
                {
                    reqStream.Write(bytes, 0, bytes.Length);
                }
                webResponse = (HttpWebResponse)webRequest.GetResponse();



                if (webResponse.StatusCode == HttpStatusCode.OK)
                {
                    using (Stream responseStream = webResponse.GetResponseStream())
                    {
                        using (StreamReader reader = new StreamReader(responseStream, Encoding.UTF8))
                        {
                            result = reader.ReadToEnd();

                            // Every branch returns the body unchanged, so a 200 reply ends the
                            // method here.
                            if (result == "0")
                            {
                                return "0";
                            }
                            else if (result == "1")
                            {
                                return "1";
                            }
                            else if (result != "0" && result != "1")
                            {
                                return result;
                            }
                        }
                    }
                }

                //Open close responsereader
                webResponse.Close();


                using (StreamReader responseReader = new StreamReader(webResponse.GetResponseStream()))
                {
                    result = responseReader.ReadToEnd();
                }


            }
            catch (Exception)
            {
            }
            return result;
        }

    }


}
