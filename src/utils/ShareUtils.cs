/*
 * Static helpers that open the native share sheet via NativeShare, with a subject, text and, in
 * one overload, a file path.
 */
using UnityEngine;

namespace utils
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
