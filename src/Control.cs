/*
 * Holds the shared game data and the per-feature singletons, and drives loading, importing,
 * exporting, resetting and periodic saving. Load or Import fill data, call
 * Inventory.OnAfterDeserialize, then ReloadData so each feature rereads the new data. Load also
 * marks the game loaded, and on success raises GameLoaded. Update saves roughly every five
 * seconds, but Save does nothing until Load has run, whether or not that Load succeeded.
 */
using UnityEngine;
using System;
using Data;
using UnityEngine.Events;

public class Control : Utility.Singleton<Control>
{
    public BuildType buildType;
    public bool isMicrotransaction;
    public GameData data;
    public Inventory inventory;
    public Achievements achievements;
    public Ascension ascension;
    public Upgrades upgrades;
    public AscensionSkills ascensionSkills;
    public Spells spells;
    private UnityEvent gameLoaded = new UnityEvent();
    /// <summary>
    /// Set only by Load, on success or failure; Save checks it so nothing is written before a load
    /// attempt.
    /// </summary>
    private bool isGameLoaded = false;

    public UnityEvent GameLoaded { get { return gameLoaded; } }
    public bool isLoading = true;
    public bool isTextLoading = true;
    /// <summary>
    /// True while either a data load or import, or text loading, is still in progress.
    /// </summary>
    public bool IsLoading { get {return isLoading || isTextLoading;} }
    /// <summary>
    /// Whole seconds of realtimeSinceStartup at the last save. It starts at 0, so the first save
    /// adds all the time since startup to GeneralInfo.Time.
    /// </summary>
    private long lastTimeSinceLastSave = 0;

    private void Update()
    {
        // Before the first Load, Save returns without advancing lastTimeSinceLastSave, so this
        // check stays true and Save is retried every frame.
        if (UnityEngine.Time.realtimeSinceStartup - lastTimeSinceLastSave > 5)
        {
            Save();
        }
    }
    public void ReloadData()
    {

        inventory.ReloadData();
        ascension.ReloadData();
        achievements.ReloadData();
        upgrades.ReloadData();
        ascensionSkills.ReloadData();
        spells.ReloadData();
    }

    public void ResetData()
    {
        ascension.ResetData();
        achievements.ResetData();
        inventory.Reset();
        upgrades.ResetData();
        ascensionSkills.ResetData();
        MiningControl.Instance.ResetData();
        SmeltingControl.Instance.ResetData();
        ForgingControl.Instance.ResetData();
        EnchantingControl.Instance.ResetData();
        SellingControl.Instance.ResetData();
    }

    public String Export()
    {
        return data.Export();
    }

    public bool Import(string importData)
    {
        isLoading = true;
        if (data.Import(importData))
        {
            data.Inventory.OnAfterDeserialize();
            ReloadData();
            isLoading = false;
            return true;
        }
        isLoading = false;
        return false;
    }

    public void Save()
    {
        if (!isGameLoaded)
        {
            return;
        }
        Control.instance.data.GeneralInfo.LocalTime = (long)TimeUtility.LocalTime;
        
        // Adds the elapsed whole seconds. For example, a last save at 10 and a current time of
        // 17.6 adds 17 - 10 = 7.
        data.GeneralInfo.Time += (long)UnityEngine.Time.realtimeSinceStartup - lastTimeSinceLastSave;

        lastTimeSinceLastSave = (long)UnityEngine.Time.realtimeSinceStartup;
        data.Save();
    }

    public bool Load()
    {
        isLoading = true;
        if (data.Load())
        {
            // Inventory finishes deserializing before the features reload from it.
            data.Inventory.OnAfterDeserialize();
            ReloadData();
            isLoading = false;
            isGameLoaded = true;
            gameLoaded.Invoke();
            return true;
        }
        isLoading = false;
        // A failed load still marks the game loaded, so periodic saving starts, but GameLoaded is
        // not raised.
        isGameLoaded = true;
        return false;
    }
    private void Awake()
    {
        inventory = Inventory.Instance;
        achievements = Achievements.Instance;
        ascension = Ascension.Instance;
        upgrades = Upgrades.Instance;
        ascensionSkills = AscensionSkills.Instance;
        spells = Spells.Instance;
    }
}
