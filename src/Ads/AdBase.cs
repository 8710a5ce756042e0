/*
 * Common base for the ad wrappers: it stores the unit id and the callbacks, and uses a Timer to
 * space out displays.
 */
using utils;

namespace Ads
{
    public abstract class AdBase
    {

        private string id;
        private int _secodsToShow;
        private AdsEvents _events;

        private Timer _timer = new Timer();

        public AdBase(string id, AdsEvents events, int secodsToShow)
        {
            this.id = id;
            _secodsToShow = secodsToShow;
            _events = events;
        }
        
        public AdBase(string id, AdsEvents events) : this(id, events, 0)
        {
        }

        public virtual void show()
        {
            _timer.start();
        }

        public virtual void hide()
        {
            
        }

        public bool canShow()
        {
            // A limit of zero or less always allows showing; otherwise the limit counts from the
            // last show(), so with 60 seconds and a show at 100s, showing is allowed again from
            // 160s.
            return _secodsToShow <= 0 || _timer.isTimeOut(_secodsToShow);
        }
        
        public abstract void request();
        public abstract bool isLoaded();

        public string getID()
        {
            return id;
        }

        public AdsEvents getEvents()
        {
            return _events;
        }
        
    }
    
}
