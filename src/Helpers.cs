/*
 * Holds a shared CRLF line-break string constant.
 */
using UnityEngine;
using BunnyBonker;


public class Helpers {
    public const string lineBreak = "\r\n";
}
