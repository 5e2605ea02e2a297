using System;
using System.Net;
using UnityEngine;


    /// <summary>
    /// Create always returns null, so any request routed through this creator gets no request
    /// object.
    /// </summary>
    public class HttpRequestCreator : IWebRequestCreate
    {
        public System.Net.WebRequest Create (Uri uri){
            return null;
        }
    }
