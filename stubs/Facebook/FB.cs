/*
 * Stand-in for the Facebook SDK, a sign-in service that is not rebuilt here: Init completes at
 * once, Login and API answer with an error and leave the player logged out, AppRequest and Feed
 * reach nothing. Json parses JSON text by handing on to System.Text.Json.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace Facebook
{
    public enum HttpMethod
    {
        GET,
        POST
    }
}

public class FBResult
{
    public FBResult(string text, string error)
    {
        Text = text;
        Error = error;
    }

    public string Text { get; private set; }

    public string Error { get; private set; }
}

public static class FB
{
    private const string Unreachable = "The social network cannot be reached here.";

    public static bool IsInitialized { get; private set; }

    public static bool IsLoggedIn
    {
        get { return false; }
    }

    public static string UserId
    {
        get { return string.Empty; }
    }

    /// <summary>
    /// In this stub onHideUnity is never called and authResponse is ignored, unlike the SDK, which
    /// calls onHideUnity when its dialogs hide or show the game.
    /// </summary>
    public static void Init(Action onInitComplete, Action<bool> onHideUnity, string authResponse)
    {
        IsInitialized = true;
        if (onInitComplete != null)
        {
            onInitComplete();
        }
    }

    public static void Login(string scope, Action<FBResult> callback)
    {
        callback(new FBResult(null, Unreachable));
    }

    public static void API(string query, Facebook.HttpMethod method, Action<FBResult> callback)
    {
        callback(new FBResult(null, Unreachable));
    }

    /// <summary>
    /// The callback is never called in this stub, whereas the SDK answers each request through it.
    /// </summary>
    public static void AppRequest(string message, string[] to, List<object> filters, string[] excludeIds, int? maxRecipients, string data, string title, Action<FBResult> callback)
    {
    }

    public static void Feed(string toId, string link, string linkName, string linkCaption, string linkDescription, string picture, string mediaSource, string actionName, string actionLink, string reference)
    {
    }
}

/// <summary>Parses JSON into dictionaries, lists, strings, numbers and booleans.</summary>
public static class Json
{
    public static object Deserialize(string json)
    {
        if (string.IsNullOrEmpty(json))
        {
            return null;
        }

        using (var document = JsonDocument.Parse(json))
        {
            return Convert(document.RootElement);
        }
    }

    private static object Convert(JsonElement element)
    {
        switch (element.ValueKind)
        {
            case JsonValueKind.Object:
                return element.EnumerateObject().ToDictionary(p => p.Name, p => Convert(p.Value));
            case JsonValueKind.Array:
                return element.EnumerateArray().Select(Convert).ToList();
            case JsonValueKind.String:
                return element.GetString();
            case JsonValueKind.Number:
                long whole;
                return element.TryGetInt64(out whole) ? (object)whole : element.GetDouble();
            case JsonValueKind.True:
            case JsonValueKind.False:
                return element.GetBoolean();
            default:
                return null;
        }
    }
}
