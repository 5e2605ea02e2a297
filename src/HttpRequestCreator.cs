using System;
using System.Net;
using UnityEngine;


    /// <summary>
    /// Makes the runtime's HTTP request for an "http" address.
    /// </summary>
    public class HttpRequestCreator : IWebRequestCreate
    {
        public System.Net.WebRequest Create (Uri uri){
            return WebRequest.CreateHttp(uri);
        }
    }
