// Stand-in for the Facebook share plugin: there is no Facebook here. It prints the share dialog
// with each of its parameters.
using System;
using System.Collections.Generic;

public static class FacebookCombo
{
    public static void init() => Console.WriteLine("FacebookCombo: init");

    public static void showFacebookShareDialog(Dictionary<string, object> parameters)
    {
        Console.WriteLine("FacebookCombo: share dialog");
        foreach (var parameter in parameters) Console.WriteLine($"  {parameter.Key}: {parameter.Value}");
    }
}
