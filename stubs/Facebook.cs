// Stand-in for Facebook's Unity SDK (Facebook.Unity): sign-in and the two Graph API calls Sorula makes.
// The account comes from the settings SORULA_FB_ID and SORULA_FB_AD; with none set, the login answers
// cancelled, with no error, as when the player closes the dialog.
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

namespace Facebook.Unity
{
    /// <summary>
    /// Callbacks run at once, before each call returns, where the SDK answers later. Login ignores
    /// the requested permissions, and API ignores the method, filling id and name for a me? query
    /// and otherwise a texture sized by the query's width and height.
    /// </summary>
    public delegate void InitDelegate();
    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public enum HttpMethod { GET, POST, DELETE }

    public interface IResult
    {
        string Error { get; }
        bool Cancelled { get; }
        IDictionary<string, object> ResultDictionary { get; }
    }

    public interface ILoginResult : IResult { }

    public interface IGraphResult : IResult
    {
        Texture2D Texture { get; }
    }

    internal class Result : ILoginResult, IGraphResult
    {
        public string Error { get; set; }
        public bool Cancelled { get; set; }
        public IDictionary<string, object> ResultDictionary { get; set; } = new Dictionary<string, object>();
        public Texture2D Texture { get; set; }
    }

    public static class FB
    {
        public static bool IsInitialized { get; private set; }
        public static bool IsLoggedIn { get; private set; }

        public static void Init(InitDelegate onInitComplete)
        {
            IsInitialized = true;
            onInitComplete();
        }

        public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
        {
            IsLoggedIn = !string.IsNullOrEmpty(Environment.GetEnvironmentVariable("SORULA_FB_ID"));
            callback(new Result { Cancelled = !IsLoggedIn });
        }

        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback)
        {
            Result result = new Result();
            if (query.StartsWith("me?"))
            {
                result.ResultDictionary["id"] = Environment.GetEnvironmentVariable("SORULA_FB_ID");
                result.ResultDictionary["name"] = Environment.GetEnvironmentVariable("SORULA_FB_AD");
            }
            else
            {
                Match width = Regex.Match(query, "width=(\\d+)");
                Match height = Regex.Match(query, "height=(\\d+)");
                result.Texture = new Texture2D(int.Parse(width.Groups[1].Value), int.Parse(height.Groups[1].Value));
            }
            callback(result);
        }

        public static void LogOut()
        {
            IsLoggedIn = false;
            UnityEngine.Debug.Log("[facebook] çıkış yapıldı");
        }
    }
}
