/*
 * Static helpers that open the native share sheet through NativeShare, with a subject and text
 * and, optionally, a file at the given path.
 */
using UnityEngine;

namespace Communs
{
    public class ShareUtils
    {

        public static void share(string filePath, string subject, string text)
        {
            new NativeShare().AddFile(filePath).SetSubject(subject).SetText(text).Share();
        }
        
        public static void share(string subject, string text)
        {
            new NativeShare().SetSubject(subject).SetText(text).Share();
        }
        

    }

}
