// Stand-in for the Unity engine: Animator (the last trigger is held; nothing is animated).
namespace UnityEngine
{
    public class Animator : Behaviour
    {
        /// <summary>Stand-in: the name of the last trigger set.</summary>
        public string lastTrigger { get; private set; }

        public void SetTrigger(string name)
        {
            lastTrigger = name;
        }

        public void SetBool(string name, bool value)
        {
        }
    }
}
