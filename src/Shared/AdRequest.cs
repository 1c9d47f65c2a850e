/*
 * Asks a remote page for the latest version number and ad settings and stores the answers on
 * ScreenManager. RequestAd starts an asynchronous GET carrying the game name and the constructor's
 * user agent. AfterRequestVersion then runs on the response thread, splits the body on '#', and
 * updates the new-version flag, the ad network priority and the banner refresh count.
 * CheckForVersion turns true only after a non-empty body is handled without an exception, so until
 * then each RequestAd call sends a new request. All network and parsing errors are swallowed, and
 * Adimage falls back to the blank texture when no image has been decoded.
 */
using System;
using System.IO;
using System.Net;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Shared
{
    public class AdRequest: StaticThing
    {
        #region Declaration
        /// <summary>
        /// Static, so it is shared by all instances; each constructor call overwrites it, and every
        /// later request uses the last value set.
        /// </summary>
        public static string UserAgent = string.Empty;
        HttpWebRequest request;
        WebResponse response;
        ScreenManager screenManager;
        public static bool IsResponseCome;
        string[] individual_games;
        string[] game_ids;
        Rectangle ad_source;
        string clickURL = "";
        string Url;
        static string resultString;
        public string game_name = "";
        readonly string image_sheet_url = "http://www.banners.example/Banner/promotional_banners.jpg";
        Texture2D adImage;
        bool is_image_downloaded;
        int adnumber;
        bool CheckForVersion;
        #endregion

        #region  Constructor

        public AdRequest(ScreenManager _screenManager, string _userAgent)
        {
            screenManager = _screenManager;
            IsResponseCome = false;
            UserAgent = _userAgent;
            is_image_downloaded = false;
            // Starting with the blank texture gives Adimage something to draw before any image has
            // been decoded.
            adImage = screenManager.blank;
        }
        #endregion

        #region  Properties

        public string CLickURL
        {
            get { return clickURL; }
        }

        public Texture2D Adimage
        {
            get
            {
                 if (adImage != null)
                    return adImage;
                else
                    return screenManager.blank;
            }
        }

        public Rectangle Ad_source
        {
            get { return ad_source; }
            set { ad_source = value; }
        }

        #endregion

        #region Public Method

        public void RequestAd()
        {
            try
            {
                if (!CheckForVersion)
                {
                    Url = "http://www.games-portal.example/CheckNewVersionAndroid.aspx?game=" + ScreenManager.Game_Name+ "&level=";
                    request = WebRequest.Create(Url) as HttpWebRequest;
                    request.UserAgent = UserAgent;
                    request.BeginGetResponse(AfterRequestVersion, null);
                }
            }
            catch { }
        }
        #endregion
        
        #region Private Method
        private void AfterRequestVersion(IAsyncResult result)
        {
            try
            {
                response = request.EndGetResponse(result);
                using (StreamReader reader = new StreamReader(response.GetResponseStream()))
                {
                    resultString = reader.ReadToEnd();
                    if (resultString != null && resultString != "")
                    {
                        // A non-numeric field makes Convert.ToInt32 throw. Fields handled before
                        // it keep their new values, but CheckForVersion stays false, so the next
                        // RequestAd asks again.
                        string[] gamearray = resultString.Split('#');
                        clickURL = "";
                        if (gamearray.Length > 0)
                        {
                            // Example: the body "7#2#5" with GameVersion 6 sets the new-version
                            // flag, picks Unity because field 1 equals 2, and sets the banner
                            // refresh count to 5. Any other second value, such as 1, picks Google.
                            if (Convert.ToInt32(gamearray[0]) > ScreenManager.GameVersion)
                            {
                                ScreenManager.isNewVersionAvailable = true;
                            }

                        }
                        if (gamearray.Length > 1)
                        {
                            if (Convert.ToInt32(gamearray[1]) == 2)
                            {
                                screenManager.adPriority = ScreenManager.AdPriority.Unity;
                            }
                            else
                            {
                                screenManager.adPriority = ScreenManager.AdPriority.Google;
                            }
                        }
                        if (gamearray.Length > 2)
                        {
                            screenManager.banner_ad_refresh_count = Convert.ToInt32(gamearray[2]);
                        }
                        CheckForVersion = true;
                    }
                }

            }
            catch (Exception)
            {
               
            }
            finally
            {
                if (response != null)
                    response.Close();
            }
        }
        private void OnWebClientOpenReadCompleted(object sender, OpenReadCompletedEventArgs args)
        {

            try
            {
                if (!args.Cancelled)
                {
                    if (args.Error == null)
                    {
                        // Runs only for a finished, uncancelled, error-free read; if decoding
                        // throws, the previous texture stays.
                        adImage = Texture2D.FromStream(screenManager.GraphicsDevice, args.Result);
                    }
                }
            }
            catch
            {

            }
        }
        #endregion
    }
}
