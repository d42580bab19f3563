using System;
using UnityEngine;

namespace Utility {
/// <summary>
/// Returns true when a web build runs outside the listed domains; other platforms always get false.
/// </summary>
public static class IsPiratedOnTheWeb
{
    public static bool IsPirated(string fileName, System.Collections.Generic.List<string> domainAccepted)
    {
        // only web builds are checked
        if (!(Application.isWebPlayer || Application.platform == RuntimePlatform.WebGLPlayer))
        {
            return false;
        }

        // get the domain from the url
        //
        // this will have the entire domain: http://sub.mydomain.com/
        string domain = Application.absoluteURL.ToLower().Replace("http://", string.Empty).Replace("https://", string.Empty);

        // remove the folder structure and just leave the domain
        if (domain.Contains("/"))
        {
            // Cuts at the first slash, dropping the path.
            domain = domain.Substring(0, domain.IndexOf("/"));
        }

        // if this is a local file it won't have a domain
        if (!domain.Contains("."))
        {
            return true;
        }

        // find the last part of the domain which is your extension
        // so it'd be .com or .org, etc.
        string extension = domain.Substring(domain.LastIndexOf(".") + 1, domain.Length - domain.LastIndexOf(".") - 1);

        // remove the extension from the domain
        string mainDomain = domain.Substring(0, domain.Length - extension.Length - 1);

        // do we have a sub domain? for example sub.website.com
        if (mainDomain.Contains("."))
        {
            // remove the subdomain which will leave main domain now being: website
            mainDomain = mainDomain.Substring(mainDomain.LastIndexOf(".") + 1, mainDomain.Length - mainDomain.LastIndexOf(".") - 1);
        }

        // put the full domain back together now with just the main site
        // and the extension, so it'd be: website.com
        domain = string.Format("{0}.{1}", mainDomain, extension);


        // loop through your list of allowed domains
        foreach (string aDomain in domainAccepted)
        {
            // our domain match, the game is allowed to exist here
            if (aDomain.CompareTo(domain) == 0)
                return false;
        }

        // the game isn't supposed to be here
        return true;
    }
}
}
