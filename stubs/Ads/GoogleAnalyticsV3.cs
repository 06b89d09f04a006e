// Stand-in for the Google Analytics Unity plugin: not an analytics service; it prints what it logs.
using System;

public class GoogleAnalyticsV3
{
    static GoogleAnalyticsV3 made;

    public static GoogleAnalyticsV3 instance => made ?? (made = new GoogleAnalyticsV3());

    public void LogScreen(string title) => Console.WriteLine("Analytics screen: " + title);

    public void LogEvent(string eventCategory, string eventAction, string eventLabel, long value) =>
        Console.WriteLine("Analytics event: " + eventCategory + " / " + eventAction + " / " + eventLabel + " / " + value);
}
