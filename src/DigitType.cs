/*
 * Serializable choices for fixed or variable digits and for short-scale or SI prefix naming.
 */
using System;

[Serializable]
public enum DigitType
{
    Variable,
    Fixed
}

[Serializable]
public enum PrefixType
{
    ShortScaleName,
    ShortScaleAbreviation,
    SIPrefixName,
    SIPrefixAbreviation
}
