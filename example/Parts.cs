// The example host's second mode (`parts [JPEG]`): the parts nothing in the game calls, each with the
// caller's or the host's part only: the ad wrappers, a screenshot saved as a JPEG,
// utils.ShareUtils, and TestB steering a bird near a planet next to a BirdOrbit.
using System;
using System.Globalization;
using System.IO;
using Ads;
using Communs;
using GoogleMobileAds.Api;
using UnityEngine;

public static class Parts
{
    /// <summary>
    /// String formatting below uses the invariant culture, so decimals print with a dot whatever
    /// the machine's culture is.
    /// </summary>
    static readonly CultureInfo inv = CultureInfo.InvariantCulture;

    public static void run(string jpegPath)
    {
        // Order matters: screenshot writes the JPEG at jpegPath, and share then passes that same
        // path as its image.
        ads();
        screenshot(jpegPath);
        share(jpegPath);
        bird();
    }

    static void ads()
    {
        Console.WriteLine("# ads");
        // A banner for unit "banner-unit" at the bottom of the screen, taken through a request, a
        // show and a hide in turn.
        AdBanner banner = new AdBanner("banner-unit", null, AdSize.Banner, AdPosition.Bottom);
        banner.request();
        banner.show();
        banner.hide();

        GameAdVideo video = new GameAdVideo(new VideoEvents());
        GameAdVideoReward reward = new GameAdVideoReward();
        video.show();
        // The rewarded video is initialized before isLoaded is asked and before show gets its
        // success and failure callbacks.
        reward.initialization();
        Console.WriteLine("reward video loaded: " + reward.isLoaded());
        reward.show(() => Console.WriteLine("reward: rewarded"), () => Console.WriteLine("reward: failed to load"));
    }

    /// <summary>
    /// Each ad callback prints a line, so the output shows which events the video raised.
    /// </summary>
    class VideoEvents : GameAdsEvents
    {
        public void onShow() => Console.WriteLine("video: shown");
        public void OnAdRewarded() => Console.WriteLine("video: rewarded");
        public void OnClose() => Console.WriteLine("video: closed");
        public void OnFailedToLoad() => Console.WriteLine("video: failed to load");
    }

    /// <summary>Runs coroutines, as any script on a live scene object can.</summary>
    class CoroutineRunner : MonoBehaviour
    {
    }

    static void screenshot(string path)
    {
        Console.WriteLine("# screenshot");
        // Play comes before the frames below, which advance the coroutine started on the camera
        // object.
        Host.Play();
        GameObject cameraObject = new GameObject("Main Camera");
        // The tag Camera.main looks up, set before the capture starts.
        cameraObject.tag = "MainCamera";
        cameraObject.AddComponent<Camera>();
        ScreenShotMaker maker = new ScreenShotMaker();
        // StartCoroutine needs a MonoBehaviour on a GameObject; ScreenShotMaker is made with new,
        // so the empty CoroutineRunner on the camera runs its coroutine.
        cameraObject.AddComponent<CoroutineRunner>().StartCoroutine(maker.screenshot());
        int frames = 0;
        // One frame per pass until the maker reports isDone; frames counts how many the capture
        // took.
        while (!maker.isDone)
        {
            Host.Frame();
            frames++;
        }
        maker.save(path);
        Console.WriteLine("captured " + maker.getImage().width + "x" + maker.getImage().height + " after " + frames + " frame(s); "
            + path + ": " + new FileInfo(path).Length + " bytes");
        // Disposed only after the image's width and height have been read for the report line.
        maker.Dispose();
    }

    static void share(string path)
    {
        Console.WriteLine("# share");
        utils.ShareUtils.share("Physics puzzle", "Can you solve level 1?");
        // Two share forms: text only (title and message), then with the image path in front.
        utils.ShareUtils.share(path, "My screen", "Look at this");
    }

    static void bird()
    {
        Console.WriteLine("# bird");
        GameObject planet = new GameObject("Planet");
        GameObject bird = new GameObject("Bird");
        // Bird starts at (3, 0), 3 units from the planet at the origin, heading up, which is
        // tangent to that circle.
        bird.transform.position = new Vector3(3, 0, 0);
        bird.transform.right = Vector3.up;
        // Gravity scale 0 leaves only TestB's steering to move the body.
        bird.AddComponent<Rigidbody2D>().gravityScale = 0;
        planet.AddComponent<TestB>().bird = bird.transform;
        BirdOrbit orbit = new GameObject("Bird2").AddComponent<BirdOrbit>();
        orbit.transform.position = new Vector3(0, 3, 0);
        orbit.planet = planet.transform;
        // One frame runs before the first print, so Bird2's position and facing are shown after a
        // frame.
        Host.Frame();
        Console.WriteLine("Bird2 " + vector(orbit.transform.position) + " faces " + vector(orbit.transform.rotation * Vector3.forward));
        for (int frame = 1; frame <= 100; frame++)
        {
            // Space is held on frames 51 through 55, five frames in all; Input.SetKey is called
            // again each of those frames.
            bool space = frame > 50 && frame <= 55;
            if (space) Input.SetKey(KeyCode.Space);
            Host.Frame();
            // A line every tenth frame and on each Space frame, so frame 60 prints once even
            // though 51–55 also print.
            if (frame % 10 == 0 || space)
            {
                Console.WriteLine(string.Format(inv, "frame {0,3}{1} Bird {2} heading {3} speed {4:0.###}", frame, space ? " Space" : "",
                    vector(bird.transform.position), vector(bird.transform.right), bird.GetComponent<Rigidbody2D>().velocity.magnitude));
            }
        }
    }

    static string vector(Vector3 v)
    {
        // Only x and y are printed, to three decimals; z is dropped.
        return string.Format(inv, "({0:0.###}, {1:0.###})", v.x, v.y);
    }
}
