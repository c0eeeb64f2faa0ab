/*
 * Serializable record for one visitor review; the dictionary constructor reads six required keys,
 * so a missing key throws KeyNotFoundException and a non-integer rating or level makes int.Parse
 * throw FormatException.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class VisitorReview
{
    public string getSocialId;
    public string avatarUrl;
    public string displayName;
    public int level;
    public int rating;
    public string comment;

    public VisitorReview() { }
    public VisitorReview(IDictionary<string, object> dict)
    {
        getSocialId = dict["getSocialId"].ToString();
        avatarUrl = dict["avatarUrl"].ToString();
        displayName = dict["displayName"].ToString();
        comment = dict["comment"].ToString();
        rating = int.Parse(dict["rating"].ToString());
        level = int.Parse(dict["level"].ToString());
    }
}
