/*
 * Serves the browser interface over the embedded HTTP server: a password login, pages that show
 * and drive the download queue, and streaming of remote media through the application.
 * HandleRequest first treats the caller as logged in if the factory's SecretCookie appears in the
 * Cookie header. It then handles /Login, /Logout and the /LiveBridge token, any of which can
 * change that state or replace uri before dispatch. After that it streams media (/Streamer),
 * writes a playlist (/M3U), answers a status probe, or builds an HTML page from the Get* helpers.
 * Queue actions go through rapidware.Invoke.
 */
using System;
using System.Collections.Generic;
using HybridDSP.Net.HTTP;
using System.IO;
using System.Collections.Specialized;
using System.Web;
using RapidWare.Classes.Live;

namespace RapidWare.Classes
{
    class WebHandler : IHTTPRequestHandler
    {
        RapidWare rapidware;
        RequestHandlerFactory factory;
        CookieManager cookiemanager;

        String logo = "http://webclient.example/img/customLogo.png";
        String favicon = "http://webclient.example/img/web.ico";

        public WebHandler(RapidWare rapidware, CookieManager cookiemanager, RequestHandlerFactory factory)
        {
            this.rapidware = rapidware;
            this.cookiemanager = cookiemanager;
            this.factory = factory;
        }

        /// <summary>
        /// Every path ends in exactly one response.Send, so headers must be added before that call
        /// in each branch.
        /// </summary>
        public void HandleRequest(HTTPServerRequest request, HTTPServerResponse response)
        {
            // These two flags are settled before dispatch and decide which page and which redirect
            // are written further down.
            Boolean loggedin = false;
            Boolean wrongpassword = false;
            String uri = request.URI;

            //If request contains secret cookie then this user is logged in
            String cookies = request.Get("Cookie");
            // This is a plain substring test on the whole header, so a cookie of any name that
            // contains the current secret value is accepted.
            if (cookies.IndexOf(factory.SecretCookie) >= 0)
            {
                loggedin = true;
            }

            //Check if any special request
            if (uri == "/Login")
            {
                // The posted body carries the fields lock (the password) and returnurl. A parse
                // failure is swallowed and leaves both flags as they were.
                using (TextReader reader = new StreamReader(request.GetRequestStream()))
                {
                    try
                    {
                        //grab supplied password
                        String postdata = reader.ReadToEnd();
                        NameValueCollection retrievedValues = System.Web.HttpUtility.ParseQueryString(postdata);
                        String lockpassword = retrievedValues.Get("lock");
                        String returnURL = retrievedValues.Get("returnurl");
                        returnURL = HttpUtility.HtmlDecode(returnURL);
                        //Check if supplied password is correct
                        if (lockpassword == factory.SecretPhrase)
                        {
                            loggedin = true;
                            //A new session is established: create a new secret cookie and respond with this cookie
                            factory.GenerateSecretCookie();
                            // Only one secret exists, so making a new one on every login ends
                            // every earlier session. The new value is sent as the lock cookie.
                            // After this uri becomes the return URL, so a login started from /Live
                            // renders the /Live form in this same response, and the /Login
                            // redirect below no longer applies.
                            response.Add("Set-Cookie", "lock=" + factory.SecretCookie + "; path=/; httponly");
                            //To redirect to originally wanted page
                            uri = returnURL;
                        }
                        else
                        {
                            // The redirect branch below excludes wrongpassword, so the login page
                            // is rendered again with a message instead of returning home.
                            wrongpassword = true;
                        }
                    }
                    catch
                    {
                    }
                }
            }
            else if (uri == "/Logout")
            {
                // The browser's lock cookie is overwritten with a fixed value. Because the secret
                // is regenerated, any other browser holding the old one is also logged out.
                if (loggedin)
                {
                    //Change secret cookie so this user is no longer logged in
                    response.Add("Set-Cookie", "lock=logout; path=/; httponly");
                    factory.GenerateSecretCookie();
                }
            }

            // A URL like /LiveBridge?list=...&lock=<secret> logs the caller in from the query
            // alone. Storing the secret as a cookie lets later requests from that browser pass the
            // header check.
            if (uri.IndexOf("/LiveBridge") == 0 && uri.IndexOf("&lock=" + factory.SecretCookie) >= 0)
            {
                response.Add("Set-Cookie", "lock=" + factory.SecretCookie + "; path=/; httponly");
                loggedin = true;
            }

            if (uri.IndexOf("/Streamer") == 0 && loggedin)
            {
                //Stream MP3 or DivX content
                String uritemp = uri.Replace("/Streamer?", "");

                // Expects "type=XXX&list=..." after the prefix is stripped. Substring(5,3) takes
                // the three-letter type and Substring(14) skips "type=XXX&list=". For example,
                // "type=RAR&list=a%0D%0Ab" gives type "RAR" and the decoded list "a\r\nb".
                String type = uritemp.Substring(5, 3);
                String urllist = uritemp.Substring(14);
                urllist = HttpUtility.UrlDecode(urllist);

                // The MP3 branch streams only element 0 of this result, while the movie branch
                // hands the whole list to the streamer.
                List<String> divxlinks = rapidware.analyzeLinksInput(urllist, false);

                if (type == "MP3")
                {
                    MP3Streamer mp3 = new MP3Streamer();
                    // The audio is written straight into the response stream, with a fixed
                    // attachment file name.
                    response.Add("Content-Disposition", "attachment; filename=rwxlive.mp3;");
                    using (Stream strm = response.Send())
                    {
                        mp3.StreamMP3(strm, divxlinks[0], cookiemanager.Cookie);
                    }
                }
                else
                {
                    Movie movie = new Movie(new List<String>(), MovieType.SINGLE, 0);
                    MovieStreamer streamer = new MovieStreamer();

                    movie.Links = divxlinks;
                    // Maps the form codes to MovieType. Any unknown code keeps the SINGLE type the
                    // constructor set.
                    switch (type)
                    {
                        case "SNG":
                            movie.Type = MovieType.SINGLE;
                            break;
                        case "RAR":
                            movie.Type = MovieType.RAR;
                            break;
                        case "HJS":
                            movie.Type = MovieType.HJSPLIT;
                            break;
                        case "AUT":
                            // AUT guesses from the first link only: .avi, .divx or .mkv give
                            // SINGLE, .rar gives RAR, and .001 gives HJSPLIT. Any other ending
                            // stays SINGLE.
                            if (movie.Links[0].ToLower().EndsWith(".avi") || movie.Links[0].ToLower().EndsWith(".divx") || movie.Links[0].ToLower().EndsWith(".mkv"))
                            {
                                movie.Type = MovieType.SINGLE;
                            }
                            else if (movie.Links[0].ToLower().EndsWith(".rar"))
                            {
                                movie.Type = MovieType.RAR;
                            }
                            else if (movie.Links[0].ToLower().EndsWith(".001"))
                            {
                                movie.Type = MovieType.HJSPLIT;
                            }
                            break;
                    }

                    // For "bytes=1234-2468" Range becomes 1234 and RangeEnd 2468, and
                    // "bytes=1234-" sets only Range. Any parse error is swallowed, leaving the
                    // Movie's range values as they were.
                    String range = request.Get("Range");
                    try
                    {

                        if (range.IndexOf("bytes=") == 0)
                        {
                            //bytes=1234-2468
                            range = range.Substring(6);
                            String[] ranges = range.Split('-');
                            movie.Range = long.Parse(ranges[0]);
                            if (ranges[1] != "") movie.RangeEnd = long.Parse(ranges[1]);
                        }
                    }
                    catch
                    {
                    }

                    // The size is needed before Send, because Content-Length and Content-Range
                    // must be set first.
                    long filesize = streamer.GetFileSize(movie, cookiemanager.Cookie);

                    response.Add("Content-Disposition", "attachment; filename=rwxlive.divx;");
                    response.ContentType = "video/divx";
                    // Only single files get partial-content headers. RAR and split sets always
                    // advertise their full size as the length.
                    if (movie.Type == MovieType.SINGLE)
                    {
                        // This is true whenever a Range header was present, even one that failed
                        // to parse. For example, "bytes=1000-" on a 5000-byte file gives RangeEnd
                        // 4999, Content-Range "bytes 1000-4999/5000", Content-Length 4000 and
                        // status 206.
                        if (range != "")
                        {
                            //An open-ended range (bytes=1234-) runs to the end of the file
                            if (movie.RangeEnd == 0) movie.RangeEnd = filesize - 1;
                            response.Add("Content-Range", "bytes " + movie.Range + "-" + movie.RangeEnd + "/" + filesize);
                            response.ContentLength = movie.RangeEnd - movie.Range + 1;
                            //206 Partial Content
                            response.Status = HTTPServerResponse.HTTPStatus.HTTP_PARTIAL_CONTENT;
                        }
                        else
                        {
                            response.ContentLength = filesize;
                        }
                    }
                    else
                    {
                        response.ContentLength = filesize;
                    }
                    // Leaves the connection open after the body so the client can send further
                    // requests on it.
                    response.KeepAlive = true;
                    using (Stream strm = response.Send())
                    {
                        streamer.StreamMovie(strm, movie, cookiemanager.Cookie);
                    }
                }
            }
            else if (uri.IndexOf("/M3U") == 0)
            {
                //Make m3u of mp3 song locations
                String uritemp = uri.Replace("/M3U.m3u?", "");
                // ParseQueryString URL-decodes the list parameter. Unlike /Streamer, this branch
                // does not check loggedin.
                NameValueCollection retrievedValues = HttpUtility.ParseQueryString(uritemp);
                String list = retrievedValues.Get("list");
                List<String> songs = rapidware.analyzeLinksInput(list, false);
                String m3u = "";
                foreach (String song in songs)
                {
                    // Each link is URL-encoded so that any & or newline inside it cannot break the
                    // Streamer query. Two songs produce two relative lines, and the player fetches
                    // each one back through /Streamer.
                    m3u += "Streamer?type=MP3&list=" + HttpUtility.UrlEncode(song) + "\r\n";
                }
                response.ContentType = "audio/x-mpegurl";
                using (Stream strmout = response.Send())
                {
                    using (TextWriter writer = new StreamWriter(strmout))
                    {
                        writer.Write(m3u);
                    }
                }
            }
            else if (uri.IndexOf("/ClientOnlineTest") == 0)
            {
                using (Stream strmout = response.Send())
                {
                    using (TextWriter writer = new StreamWriter(strmout))
                    {
                        // The reply is a JavaScript statement, not HTML. It calls
                        // setRWXclientStatusOnline with the version name.
                        writer.WriteLine("setRWXclientStatusOnline('" + rapidware.GetUpdateManager().VersionName + "');");
                    }
                }
            }
            else
            {
                //Show normal html pages
                response.ContentType = "text/html";
                using (Stream strmout = response.Send())
                {
                    using (TextWriter writer = new StreamWriter(strmout))
                    {
                        // Cleared whenever the page shows no video player or shows an error. It is
                        // read only at the end, for /PlayerBridge pages.
                        Boolean lightsOn = true;
                        writer.WriteLine("<html>");
                        writer.WriteLine("<head>");

                        writer.WriteLine("<title>RapidWareX</title>");
                        
                        if (uri != "/DownloadList" && uri != "/")
                        {
                            writer.WriteLine("<link rel='shortcut icon' type='image/x-icon' href='" + favicon + "'>");
                        }
                        // The download-list frame reloads itself every 10 seconds only while
                        // logged in. Logged out, it shows the expired message without reloading.
                        if (uri.StartsWith("/DownloadList") && loggedin != false)
                        {
                            //Reload downloadlist every 10 seconds
                            writer.WriteLine("<script type=\"text/javascript\">setTimeout('refreshjs()',10000); function refreshjs(){window.location='/DownloadList';}</script>");
                        }
                        else if ((uri == "/Login" && !wrongpassword) || uri == "/Logout" || uri == "/AddList")
                        {
                            //Go back to homepage
                            writer.WriteLine("<meta http-equiv=\"refresh\" content=\"0; URL=/\">");
                        }
                        else if (loggedin && 
                            (uri.StartsWith("/Start") || uri.StartsWith("/Pause") || uri.StartsWith("/ClearAll") || 
                            uri.StartsWith("/ClearFinished") || uri.IndexOf("/AddBridge") == 0))
                        {
                            // Action URLs get this redirect only when logged in. The action itself
                            // runs in the body branch below, and the zero-second refresh then
                            // leaves: to the external list page when the URL contains rth=1,
                            // otherwise back to /.
                            if (uri.IndexOf("rth=1") >= 0)
                            {
                                writer.WriteLine("<meta http-equiv=\"refresh\" content=\"0; URL=http://webclient.example/?dllist\" >");
                            }
                            else
                            {
                                writer.WriteLine("<meta http-equiv=\"refresh\" content=\"0; URL=/\">");
                            }
                        }
                        writer.WriteLine("</head>");
                        writer.WriteLine("<body style=\"font-family:'Verdana'\">");
                        if (!loggedin)
                        {
                            // Inside the frame a short message replaces the form. Anywhere else
                            // the form carries the current uri as its return target, so a
                            // logged-out request for /EditList lands on /EditList after login.
                            if (uri == "/DownloadList")
                            {
                                writer.WriteLine("Session expired. Please refresh the page!");
                            }
                            else
                            {
                                // Only an exact match drops the logo and separators, so the bare
                                // form can sit inside another page. Any other query string gets
                                // the full page.
                                Boolean addbridgeMode = (uri == "/DownloadList?rth=1") ;
                                if (!addbridgeMode)
                                {
                                    writer.WriteLine("<img src='" + logo + "' />");
                                    writer.WriteLine("<hr />");
                                }
                                if (wrongpassword)
                                {
                                    writer.WriteLine("<center>Wrong password!</center><br />");
                                }
                                writer.WriteLine(GetLoginForm(uri));
                                if (!addbridgeMode)
                                {
                                    writer.WriteLine("<hr />");
                                }
                            }
                        }
                        else
                        {
                            //Successfully logged in
                            if (uri == "/")
                            {
                                //Show normal pages                           
                                writer.WriteLine("<img src='" + logo + "' />");
                                writer.WriteLine("<hr />");
                                // The list lives in an iframe that refreshes itself through the
                                // script written in the head, while this outer page stays static.
                                writer.WriteLine("<iframe src ='DownloadList' width='100%' height='300' frameborder='0'></iframe>");
                                writer.WriteLine("<hr />");
                                writer.WriteLine("<a href='Start'>Start/Retry</a> |");
                                writer.WriteLine("<a href='Pause'>Pause</a> |");
                                writer.WriteLine("<a href='ClearAll'>Clear All</a> |");
                                writer.WriteLine("<a href='ClearFinished'>Clear Finished</a> |");
                                writer.WriteLine("<a href='EditList'>Add Links</a> |");
                                writer.WriteLine("<a href='Live'>Stream Links</a> |");
                                writer.WriteLine("<a href='Logout'>Log Out</a>");
                            }
                            else if (uri == "/EditList")
                            {
                                //Show adding of links
                                writer.WriteLine("<img src='" + logo + "' />");
                                writer.WriteLine("<hr />");
                                // The form is named AddList so the Add link below can submit it
                                // from script.
                                writer.WriteLine(GetListForm());
                                writer.WriteLine("<hr />");
                                writer.WriteLine("<a href='javascript:document.AddList.submit();'>Add</a> |");
                                writer.WriteLine("<a href='/'>Cancel</a> |");
                                writer.WriteLine("<a href='/Logout'>Logout</a>");
                            }
                            else if (uri == "/AddList" || uri.IndexOf("/AddBridge") == 0)
                            {
                                //Add new links
                                using (TextReader reader = new StreamReader(request.GetRequestStream()))
                                {
                                    try
                                    {
                                        String postdata = "";
                                        // AddBridge carries the list in its query string, while
                                        // AddList posts it in the body. For AddBridge the request
                                        // stream is opened but never read.
                                        if (uri.IndexOf("/AddBridge") == 0)
                                        {
                                            postdata = uri.Replace("/AddBridge?", "");
                                        }
                                        else
                                        {
                                            postdata = reader.ReadToEnd();
                                        }
                                        NameValueCollection retrievedValues = System.Web.HttpUtility.ParseQueryString(postdata);
                                        String addlist = retrievedValues.Get("list");
                                        if (uri.IndexOf("/AddBridge") == 0)
                                        {
                                            // Each bridged line is a bare file path that gets the
                                            // fixed prefix: "x\r\ny" becomes
                                            // prefix+"x\r\n"+prefix+"y". Errors are swallowed, so
                                            // the page still redirects home.
                                            String requestPrefix = "http://rapidshare.com/files/";
                                            addlist = requestPrefix + addlist;
                                            addlist = addlist.Replace("\r\n", "\r\n" + requestPrefix);
                                            rapidware.SetInputListFromAddBridge(addlist);
                                        }
                                        else
                                        {
                                            rapidware.SetInputListFromWeb(addlist);
                                        }
                                    }
                                    catch
                                    {
                                    }
                                }
                            }
                            else if (uri == "/Live" || uri.IndexOf("/LiveBridge") == 0)
                            {
                                //Show link enter page
                                String innertxt = "";
                                // Removes the prefix and the lock token, so the textarea shows
                                // only the decoded links. For example,
                                // "/LiveBridge?list=a%0D%0Ab&lock=S" becomes "a\r\nb". Without a
                                // lock parameter the second Replace changes nothing.
                                if (uri.IndexOf("/LiveBridge") == 0)
                                {
                                    innertxt = uri;
                                    innertxt = innertxt.Replace("/LiveBridge?list=", "");
                                    innertxt = innertxt.Replace("&lock=" + factory.SecretCookie, "");
                                    innertxt = HttpUtility.UrlDecode(innertxt);
                                }
                                writer.WriteLine("<img src='" + logo + "' />");
                                writer.WriteLine("<hr />");
                                writer.WriteLine(GetLiveListForm(innertxt));
                                writer.WriteLine("<hr />");
                                writer.WriteLine("<a href='javascript:document.List.submit();'>Start player</a> |");
                                writer.WriteLine("<a href='/'>Cancel</a> |");
                                writer.WriteLine("<a href='/Logout'>Logout</a>");
                            }
                            else if (uri == "/Player" || uri.IndexOf("/PlayerBridge") == 0)
                            {
                                //Show Divx or MP3 player
                                writer.WriteLine("<img src='" + logo + "' />");
                                writer.WriteLine("<hr />");
                                // This is the account login held by CookieManager, separate from
                                // the web login. Without it no player is built and an error is
                                // shown.
                                if (cookiemanager.LoggedIn)
                                {
                                    using (TextReader reader = new StreamReader(request.GetRequestStream()))
                                    {
                                        try
                                        {
                                            String postdata = "";

                                            if (uri.IndexOf("/PlayerBridge") == 0)
                                            {
                                                // PlayerBridge takes its fields from the query
                                                // string and then applies the same per-line prefix
                                                // as AddBridge.
                                                postdata = uri.Replace("/PlayerBridge?", "");
                                            }
                                            else
                                            {
                                                postdata = reader.ReadToEnd();
                                            }

                                            NameValueCollection retrievedValues = System.Web.HttpUtility.ParseQueryString(postdata);

                                            String type = retrievedValues.Get("type");
                                            String linklist = retrievedValues.Get("list");

                                            if (uri.IndexOf("/PlayerBridge") == 0)
                                            {
                                                //new bridge format
                                                String requestPrefix = "http://rapidshare.com/files/";
                                                linklist = requestPrefix + linklist;
                                                linklist = linklist.Replace("\r\n", "\r\n" + requestPrefix);
                                            }

                                            List<String> links = rapidware.analyzeLinksInput(linklist, false);

                                            // Chosen when the type is MP3, or when it is AUT and
                                            // the first link ends in .mp3. An empty link list
                                            // makes links[0] throw, which the outer catch reports.
                                            if (type == "MP3" || (type == "AUT" && links[0].ToLower().EndsWith(".mp3")))
                                            {
                                                // The raw list is URL-encoded again into an M3U
                                                // query, which the /M3U branch turns into Streamer
                                                // lines.
                                                writer.WriteLine(GetMP3Player("list=" + HttpUtility.UrlEncode(linklist)));
                                                writer.WriteLine("<center>" + links.Count + " song playlist</center>");
                                                lightsOn = false;
                                            }
                                            else
                                            {
                                                // RAR lists are probed with GetFileSize first, so a
                                                // RarException is reported in the page and no player
                                                // is written.
                                                if (type == "RAR" || (type == "AUT" && links[0].ToLower().EndsWith(".rar")))
                                                {                                                
                                                    Movie testMovie = new Movie(links, MovieType.RAR, 0);
                                                    MovieStreamer testStreamer = new MovieStreamer();                                                
                                                    try
                                                    {
                                                        testStreamer.GetFileSize(testMovie, cookiemanager.Cookie);
                                                        writer.WriteLine(GetDivXplayer(type, links));
                                                    }
                                                    catch (RarException e)
                                                    {
                                                        writer.WriteLine("Rar Error: " + e.Message);
                                                        lightsOn = false;
                                                    }
                                                }
                                                else
                                                {
                                                    writer.WriteLine(GetDivXplayer(type, links));
                                                }
                                                    
                                            }
                                            // Defines turnOnOffLights for the link and for the
                                            // auto-dim script at the end. It is skipped only when
                                            // an exception reached the outer catch.
                                            writer.WriteLine(GetOnOffLightsScript());
                                        }
                                        catch (Exception e)
                                        {
                                            // Any other failure while parsing or building the
                                            // player ends here, and the lights are left on.
                                            writer.WriteLine("Fatal Error: " + e.Message);
                                            lightsOn = false;
                                        }
                                    }
                                }
                                else
                                {
                                    writer.WriteLine("Fatal Error: not logged in to RapidShare");
                                    lightsOn = false;
                                }
                                
                                writer.WriteLine("<hr />");
                                if (cookiemanager.LoggedIn)
                                {
                                    // Shown only when the account is logged in.
                                    writer.WriteLine("<a href='javascript:turnOnOffLights();'>Turn lights on/off</a> |");
                                }
                                if (uri == "/Player")
                                {
                                    writer.WriteLine("<a href='/Live'>Close player</a> |");
                                }
                                writer.WriteLine("<a href='/Logout'>Logout</a>");
                            }
                            else if (uri == "/Login")
                            {
                                writer.WriteLine("Hello!");
                            }
                            else if (uri == "/Logout")
                            {
                                writer.WriteLine("Goodbye!");
                            }
                            else if (uri.StartsWith("/Start"))
                            {
                                // The queue actions run the main form's click handlers through
                                // rapidware.Invoke, with null for both sender and event args.
                                rapidware.Invoke(new EventHandler(rapidware.startDownloadButton_Click), new object[] { null, null });
                            }
                            else if (uri.StartsWith("/Pause"))
                            {
                                rapidware.Invoke(new EventHandler(rapidware.pauzeDownloadsButton_Click), new object[] { null, null });
                            }
                            else if (uri.StartsWith("/ClearAll"))
                            {
                                rapidware.Invoke(new EventHandler(rapidware.clearAllButton_Click), new object[] { null, null });
                            }
                            else if (uri.StartsWith("/ClearFinished"))
                            {
                                rapidware.Invoke(new EventHandler(rapidware.clearFinishedButton_Click), new object[] { null, null });
                            }
                            else if (uri.StartsWith("/DownloadList"))
                            {
                                // This is the iframe content; its reload comes from the script in
                                // the head.
                                writer.WriteLine(GetDownloadTable());
                            }
                            else
                            {
                                //Unknown page
                                writer.WriteLine("Error");
                            }
                        }
                        // A bridged player page dims itself at load, unless an MP3 player or an
                        // error cleared lightsOn.
                        if (uri.IndexOf("/PlayerBridge") == 0)
                        {
                            if (lightsOn)
                            {
                                writer.WriteLine("<script language='Javascript'>turnOnOffLights()</script>");
                            }
                        }
                        writer.WriteLine("</body>");
                        writer.WriteLine("</html>");
                    }
                }
            }
        }

        /// <summary>
        /// Builds the table from four lists. Active downloads show their progress and add to the
        /// speed total. Queued, non-cancelled ones show Retry, Paused or Queued, in that order of
        /// precedence. Finished ones show Done and failed ones show Failed. The header's total
        /// counts active, queued and finished rows but not failed or cancelled ones: 2 active, 3
        /// queued, 1 finished and 1 failed give "1/6". Names are HTML-encoded before insertion.
        /// </summary>
        private String GetDownloadTable()
        {
            String content = "<table width='100%'>";
            int totalspeed = 0;
            int totalcounter = 0;
            int donecounter = 0;

            foreach (Download download in rapidware.GetDownloadManager().CurrentDownloadList)
            {
                content += "<tr><td>" + HttpUtility.HtmlEncode(download.Name) + "</td><td>" + download.Progress + "%</td></tr>";
                totalcounter++;
                totalspeed += download.Speed;
            }
            foreach (Download download in rapidware.GetDownloadManager().DownloadList)
            {
                if (!download.Canceled)
                {
                    content += "<tr><td>" + HttpUtility.HtmlEncode(download.Name) + "</td><td>";
                    if (download.Retry)
                    {
                        content += "Retry";
                    }
                    else if (rapidware.GetDownloadManager().Pauze)
                    {
                        content += "Paused";
                    }
                    else
                    {
                        content += "Queued";
                    }
                    content += "</td></tr>";
                    totalcounter++;
                }
            }

            foreach (Download download in rapidware.GetDownloadManager().FinishedDownloadList)
            {
                content += "<tr><td>" + HttpUtility.HtmlEncode(download.Name) + "</td><td>Done</td></tr>";
                donecounter++;
                totalcounter++;
            }
            foreach (Download download in rapidware.GetDownloadManager().FailedDownloadList)
            {
                content += "<tr><td>" + HttpUtility.HtmlEncode(download.Name) + "</td><td>Failed</td></tr>";
            }
            content += "</table>";

            content = "<b>Downloads (" + donecounter + "/" + totalcounter + " - " + totalspeed + " kB/s)</b><br />" + content;

            return content;
        }

        /// <summary>
        /// Posts lock and returnurl to Login, the two fields HandleRequest reads there. The return
        /// path is HTML-encoded into the hidden attribute.
        /// </summary>
        private String GetLoginForm(String returnURL)
        {
            String content = "";
            content += "<center><table><tr><td>";
            content += "<form action='Login' method='post'>";
            content += "<fieldset>";
            content += "<center><b>";
            content += "password : <br />";
            content += "<br />";
            content += "<input name='lock' type='password' size='20' maximumsize='50' /><br />";
            content += "<br />";
            content += "<input type='submit' value='OK'>";
            content += "</b></center>";
            content += "<input type='hidden' name='returnurl' value='"+HttpUtility.HtmlEncode(returnURL)+"'>";
            content += "</fieldset>";
            content += "</form>";
            content += "</td></tr></table></center>";
            return content;
        }

        /// <summary>
        /// The textarea is filled with the current input list, HTML-encoded, so editing starts from
        /// what is already queued.
        /// </summary>
        private String GetListForm()
        {
            String content = "";
            content += "<form name='AddList' action='AddList' method='post'>";
            content += "<b>Place one link per line (lines that start with # will be ignored) : </b><br />";
            content += "<textarea name='list' rows='15' cols='100'>"
                + HttpUtility.HtmlEncode(rapidware.GetInputList()) + "</textarea>";
            content += "</form>";
            return content;
        }

        /// <summary>
        /// Posts type and list to Player. The radio values are the same three-letter codes that the
        /// Player and Streamer branches switch on.
        /// </summary>
        private String GetLiveListForm(String innertxt)
        {
            String content = "";
            content += "<form name='List' action='Player' method='post'>";
            content += "<b>Input link(s) : </b>&nbsp&nbsp&nbsp&nbsp&nbsp&nbsp&nbsp";
            content += "<input type='radio' name='type' value='AUT' checked>Auto detect";
            content += "<input type='radio' name='type' value='SNG'>Single file";
            content += "<input type='radio' name='type' value='RAR'>Rar archive(s)";
            content += "<input type='radio' name='type' value='HJS'>HJSplit files";
            content += "<input type='radio' name='type' value='MP3'>MP3 files";
            content += "&nbsp&nbsp&nbsp&nbsp&nbsp&nbsp&nbsp&nbsp&nbsp&nbsp&nbsp&nbsp";
            content += "<a href='http://webclient.example/?stream' target='_blank'><img height='16' width='16' border='0' align='baseline' src='http://webclient.example/img/about.png' title='Video files must be DivX or Xvid encoded. Rar files must be uncompressed and unencrypted.'/></a>";
            content += "<br />";
            content += "<textarea name='list' rows='15' cols='100'>" + HttpUtility.HtmlEncode(innertxt) + "</textarea><br />";
            content += "</form>";
            return content;
        }

        /// <summary>
        /// Both the object and the embed point at /Streamer with the same type and list. Streamer's
        /// fixed offsets need type to be exactly three letters. Links are joined with CRLF,
        /// including a trailing one, and then encoded: type AUT with links a and b gives
        /// "type=AUT&amp;list=a%0d%0ab%0d%0a".
        /// </summary>
        private String GetDivXplayer(String type, List<String> links)
        {

            String content = "";

            //main window

            String link = "type=" + type + "&list=";
            String tmplinklist = "";
            foreach(String movielink in links){
                tmplinklist += movielink + "\r\n";
            }
            link += HttpUtility.UrlEncode(tmplinklist);


            content += "<center>";
            content += "<object ";
            content += "  id='ie_plugin'";
            content += "  codebase='http://go.divx.com/plugin/DivXBrowserPlugin.cab' ";
            content += "  classid='clsid:67DABFBF-D0AB-41fa-9C46-CC0F21721616'";
            content += "  height='240'";
            content += "  width='320'";
            content += "  >";
            content += "    <param name='src' value='Streamer?"+link+"'/>";
            content += "    <param name='movieTitle' value='RapidWareX Live'>";
            content += "    <param name='autoPlay' value='true'/>";
            content += "    <param name='mode' value='mini'>";
            content += "    <param name='bannerEnabled' value='false'>";
            content += "    <param value='true' name='disableDimmer'/>";
            content += "    <param value='myStatusCallback' name='statusCallback'/>";
            content += "    <embed";
            content += "      id='np_plugin'";
            content += "      pluginspage='http://go.divx.com/plugin/download/'";
            content += "      height='240'";
            content += "      width='320'";
            content += "      autoplay='true'";
            content += "      src='Streamer?"+link+"'";
            content += "      movieTitle='RapidWareX Live'";
            content += "      type='video/divx'";
            content += "      mode='mini'";
            content += "      bannerEnabled='false'";
            content += "      statuscallback='myStatusCallback'";
            content += "      disableDimmer='true'";
            content += "      />";
            content += "</object>";
            content += "<br />";
            content += "<span id='dlbanner'><a href='http://www.divx.com/en/products/software/divx/web-player'><img border='0' src='http://labs.divx.com/files/dwp-d-s.gif'></a></span>";
            content += "</center>";

            content += "<script language='Javascript'>";
            content += "var plugin;";
            // Picks the object element or the embed element by user-agent substrings. The callback
            // then resizes the chosen element to the video size plus 20 pixels of height and
            // clears the banner.
            content += "if(navigator.userAgent.indexOf('MSIE') != -1 ||";
            content += "navigator.userAgent.indexOf('Safari') != -1)";
            content += "{";
            content += "plugin = document.getElementById('ie_plugin');";
            content += "}";
            content += "else";
            content += "{";
            content += "plugin = document.getElementById('np_plugin');";
            content += "}";

            content += "function myStatusCallback(msg)";
            content += "{";
            content += "  var width = plugin.GetVideoWidth();";
            content += "  var height = plugin.GetVideoHeight();";
            content += "  if(width != 0 && height != 0)";
            content += "  {";
            content += "    plugin.style.width=''+width+'px';";
            content += "    plugin.style.height=''+(height+20)+'px';";
            content += "  }";
            content += "  document.getElementById('dlbanner').innerHTML = '';";
            content += "}";
            content += "</script>";
            return content;
        }

        /// <summary>
        /// The body's background colour is the only toggle state. Empty means lights on, so the
        /// first call turns it black, hides the separators, greys the links and half-fades the
        /// images. The next call restores all of them.
        /// </summary>
        private String GetOnOffLightsScript()
        {
            String content = "";
            content += "<script language='Javascript'>";
            content += "function turnOnOffLights()";
            content += "{";
            content += "    if(document.body.style.backgroundColor == '')";
            content += "    {";
            content += "        document.body.style.backgroundColor = 'black';";
            content += "        hideHRandMenu(true);";
            content += "    }";
            content += "    else";
            content += "    {";
            content += "        document.body.style.backgroundColor = '';";
            content += "        hideHRandMenu(false);";
            content += "    }";
            content += "}";

            content += "function hideHRandMenu(hidden)";
            content += "{";
            content += "    var hrs = document.getElementsByTagName('hr');";
            content += "    for(var i=0; i<hrs.length; i++)";
            content += "    {";
            content += "        hrs[i].style.visibility = (hidden?'hidden':'');";
            content += "    }";
            content += "    var as = document.getElementsByTagName('a');";
            content += "    for(var i=0; i<as.length; i++)";
            content += "    {";
            content += "        as[i].style.color = (hidden?'#383838':'');";
            content += "    }";
            content += "    var imgs = document.getElementsByTagName('img');";
            content += "    for(var i=0; i<imgs.length; i++)";
            content += "    {";
            content += "        imgs[i].style.opacity  = (hidden?'0.5':'1');";
            content += "        imgs[i].style.filter  = (hidden?'alpha(opacity=50)':'alpha(opacity=100)');";
            content += "    }";
            content += "}";
            content += "</script>";
            return content;
        }

        /// <summary>
        /// The url argument is a ready "list=..." query, so src becomes M3U.m3u?list=.... That
        /// request is served by the /M3U branch, whose lines in turn point back at /Streamer.
        /// </summary>
        private String GetMP3Player(String url)
        {
            String content = "";
            content += "<center>";
            content += "<object";
            content += "   classid='CLSID:22d6f312-b0f6-11d0-94ab-0080c74c7e95'";
            content += "   codebase='http://activex.microsoft.com/activex/controls/mplayer/en/nsmp2inf.cab#Version=5,1,52,701'";
            content += "   type='application/x-oleobject'";
            content += "   height='240'";
            content += "   width='320'";
            content += "    >";
            content += "    <param value='M3U.m3u?" + url + "' name='src'/>";
            content += "    <param value='application/x-mplayer2' name='type'/>";
            content += "    <param value='1' name='autostart'/>";
            content += "    <param value='1' name='showcontrols'/>";
            content += "    <param value='1' name='showstatusbar'/>";
            content += "    <param name='loop' value='true'>";
            content += "    <embed ";
            content += "       pluginspage='http://microsoft.com/windows/mediaplayer/en/download/'";
            content += "       height='240'";
            content += "       width='320'";
            content += "       kioskmode='true'";
            content += "       showstatusbar='1'  ";
            content += "       controller='1'  ";
            content += "       autoplay='true'  ";
            content += "       loop='true'  ";
            content += "       type='application/x-mplayer2'";
            content += "       src='M3U.m3u?" + url + "'";
            content += "       />";
            content += "</object>";
            content += "</center>";
            return content;
        }
    }
}
