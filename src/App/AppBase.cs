/*
 * Base for per-app configuration. It stores store links and ad unit ids as Android and iOS pairs,
 * and returns one value from each pair through getIdOS.
 */
namespace App
{
    
    public abstract class AppBase
    {
        
        /// <summary>
        /// Defaults to true; nothing in this class reads it.
        /// </summary>
        public bool showAds = true;

        private string link_app_store;
        private string link_play_store;

        private string id_banner_android;
        private string id_banner_ios;

        private string id_interstitial_android;
        private string id_interstital_ios;

        private string id_rewarded_android;
        private string id_rewarded_ios;

        /// <summary>
        /// The first argument is the Android value and the second the iOS one, the same order every
        /// setter below uses.
        /// </summary>
        public void setLinkStore(string android, string ios)
        {
            link_play_store = android;
            link_app_store = ios;
        }

        public string getLinkStore()
        {
            return getIdOS(link_play_store,link_app_store);
        } 
        
        
        public void setId_banner(string android, string ios)
        {
            id_banner_android = android;
            id_banner_ios = ios;
        }

        public void setId_interstitial(string android, string ios)
        {
            id_interstitial_android = android;
            id_interstital_ios = ios;
        }
       
        public void setId_rewarded(string android, string ios)
        {
            id_rewarded_android = android;
            id_rewarded_ios = ios;
        }
        
        public string getId_banner()
        {
            return getIdOS(id_banner_android, id_banner_ios);
        } 
        
        public string getId_interstital()
        {
            return getIdOS(id_interstitial_android, id_interstital_ios);
        } 
        
        public string getId_rewarded()
        {
            return getIdOS(id_rewarded_android, id_rewarded_ios);
        }
        
        /// <summary>
        /// Every getter passes its Android value first and its iOS value second; the result is the
        /// Android value on any platform.
        /// </summary>
        private string getIdOS(string android, string ios)
        {
            return android; 
        }
        
    }
    
}
