/*
 * Finds which of a list of file links the web API reports with one of a few status codes.
 * CheckLinks splits the list into batches of ten and hands each to PerformLinkCheck.
 * PerformLinkCheck builds one GET query per batch and parses the comma-separated reply line by
 * line. If any batch fails, the whole result is null.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.IO;
using System.Windows;

namespace RapidWare.Classes
{
    class LinkChecker
    {
        /// <summary>
        /// Links are sent ten per request: 23 links make three requests of 10, 10 and 3. Null when
        /// a request fails.
        /// </summary>
        public List<String> CheckLinks(List<string> inputList)
        {

            List<string> resultList = new List<string>();

            int current = 0;
            while (current < inputList.Count)
            {
                List<string> inputListShort = new List<string>();
                int count = 0;
                // The inner loop stops at ten links or at the end of the list, whichever comes
                // first, so the last batch may be short.
                while (count < 10 && current < inputList.Count)
                {
                    inputListShort.Add(inputList[current]);
                    current++;
                    count++;
                }

                List<string> resultListShort = PerformLinkCheck(inputListShort);
                // One failed batch discards the results of the batches already checked.
                if (resultListShort == null) return null;

                foreach (string element in resultListShort)
                {
                    resultList.Add(element);
                }
            }

            return resultList;
        }

        private List<string> PerformLinkCheck(List<string> inputList)
        {
            List<String> resultList = new List<string>();

            // An empty batch returns an empty list without sending a request.
            if (inputList.Count == 0)
            {
                return resultList;
            }

            HttpWebResponse webresponse = null;
            try
            {
                // API ANFRAGE
                string url = "http://api.rapidshare.com/cgi-bin/rsapi.cgi?sub=checkfiles_v1";
                string fileList = "";
                string fileNameList = "";
                foreach (string link in inputList)
                {
                    string[] linkParts = link.Split('/');
                    fileList = fileList + linkParts[4] + ",";
                    fileNameList = fileNameList + linkParts[5] + ",";
                }
                // Drops the trailing comma left by the loop.
                fileList = fileList.Substring(0, fileList.Length - 1);
                fileNameList = fileNameList.Substring(0, fileNameList.Length - 1);

                url = url + "&files=" + fileList + "&filenames=" + fileNameList;

                // SETTINGS
                HttpWebRequest req = (HttpWebRequest)WebRequest.Create(url);
                req.KeepAlive = false;
                req.ProtocolVersion = HttpVersion.Version10;
                req.Method = "GET";

                //Getting the Web Response.
                webresponse = (HttpWebResponse)req.GetResponse();
                //Getting a stream from the response
                String response = (new StreamReader(webresponse.GetResponseStream())).ReadToEnd();

                string[] lines = response.Split('\n');

                // The last split element is skipped, since the reply ends with a newline and that
                // element is empty.
                for (int i = 0; i < lines.Length - 1; i++)
                {
                    string[] parts = lines[i].Split(',');
                    
                    string statusInfo = parts[4];

                    if (statusInfo == "0" || statusInfo == "3" || statusInfo == "4" || statusInfo == "5")
                    {
                        // Assumes reply line i refers to input link i, so the reply must keep the
                        // request's order.
                        resultList.Add(inputList[i]);                      
                    }
                }

                return resultList;
            }
            catch
            {
                // Any exception, from a request, a read or a parse, is turned into a null result.
                resultList = null;
            }
            finally
            {
                // Runs on both the success and the failure path, so the response is released
                // either way.
                if (webresponse != null) webresponse.Close();
            }

            return resultList;

        }
    }
}
