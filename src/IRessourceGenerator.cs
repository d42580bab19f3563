/*
 * Read-write state a resource generator exposes: progression, current and maximum selection, and
 * manual, automatic and critical chance and power levels.
 */
using UnityEngine;

interface IRessourceGenerator
{
    double Progression { get; set; }

    int Selection { get; set; }

    int SelectionMax { get; set; }

    int ManualLevel { get; set; }

    int AutoLevel { get; set; }

    int CritChanceLevel { get; set; }

    int CritPowerLevel { get; set; }
}
