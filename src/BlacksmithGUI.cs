/*
 * Boots the game and keeps its idle progress running. Awake asks a server for the time, checks
 * where the build is hosted, loads the save and credits the time passed by the local clock,
 * drawing on an offline time bank. Update polls that request. A numeric reply sets the internet
 * time, starts purchase services and credits the time since the saved stamp that is left after
 * refilling the bank to one day. After a startup wait, Initialize runs once, and from then on each
 * frame passes real elapsed time to AddTimeToWorker.
 */
using UnityEngine;
using System.Collections.Generic;
using Utility;
using System;
using System.Linq;

/// <summary>
/// BlackSmith UI main entry.
/// </summary>
public class BlacksmithGUI : Singleton<BlacksmithGUI>
{
    public Model.BuyPremium.BuyPremiumEventHandler soomlaInitializerScript;
    public Kongregate kongregateInitialiser;
    public GameObject splash;


    public KongregateScore kongScore;

    public InternetRequest internetRequest;
    /// <summary>
    /// Starts true and is changed only by the hosting check in Awake; while it stays true, Update
    /// adds no per-frame time.
    /// </summary>
    public bool isPirated = true;

    /// <summary>
    /// Realtime stamp of the last per-frame time credit; while it is still zero, the first credit
    /// covers all the time since startup.
    /// </summary>
    public float lastTime;
    public float lastSubmit;
    public bool gameInitialize;
    private bool isInternetTimeApplied;
    /// <summary>
    /// Set when a mobile game starts with no time reply and an empty offline bank, so that a later
    /// reply can announce the connection is back.
    /// </summary>
    private bool noInternetReload;
    /// <summary>
    /// Seconds of realtime that Update waits before calling Initialize; Awake raises it to 6 on
    /// iPhone.
    /// </summary>
    private int timeToWait = 3;
    /// <summary>
    /// Number of seconds in one day.
    /// </summary>
    public static readonly long oneDay = 60 * 60 * 24;

    /// <summary>
    /// Runs once from Update. A stored version that is not empty and differs from the running one
    /// offers the news window, then the running version is stored; an empty value, as in a fresh
    /// save, is set without a prompt.
    /// </summary>
    public void Initialize()
    {
        kongScore = new KongregateScore();
        
        splash.SetActive(false);

        if (Control.instance.data.Options.Music)
        {
            MusicControl.Instance.StartMusic();
        }
     
        if (Control.Instance.data.GeneralInfo.LastLoadedVersion != Application.version && Control.Instance.data.GeneralInfo.LastLoadedVersion != string.Empty)
        {
            WindowManager.Instance.ConfirmationWindow.GetComponent<ConfirmationWindow>().Open("What's New?", "The game has been updated.\n Would you like to see what's new now?",
                ()=>
                {
                    WindowManager.Instance.NewsLog.SetActive(true);
                });
            
            Control.instance.data.GeneralInfo.LastLoadedVersion = Application.version;

        }
        
        if (Control.Instance.data.GeneralInfo.LastLoadedVersion == string.Empty)
        {
            Control.instance.data.GeneralInfo.LastLoadedVersion = Application.version;
        }
    
    }

    public void Awake()
    {
     
        internetRequest = (InternetRequest)GameObject.Find("InternetRequest").GetComponent("InternetRequest");
        
    

        internetRequest.URL = "http://www.studio.example/games/time.php";
        internetRequest.start();
      
        // Compares the web build's hosting with the listed domains; a positive result is reported
        // only on web players.
        isPirated = IsPiratedOnTheWeb.IsPirated("Build.unity3d", new List<string> { "konggames.com", "kongregate.com", "studio.example" });
     
        if (isPirated)
        {
            if (Application.isWebPlayer || Application.platform == RuntimePlatform.WebGLPlayer)
            {
                GAPeriodicReport.Instance.ReportException(String.Format("Pirated Load : {0}", Application.absoluteURL),true);
            }
        }
        
        
        splash.SetActive(true);
 
        if(Application.platform == RuntimePlatform.IPhonePlayer)
        {
            timeToWait = 6;
        }

        // A failed Load on a first load shows no message; only an existing save that fails to load
        // is reported as corrupted.
        if (Control.Instance.data.IsFirstLoad())
        {
    
            Control.Instance.Load();
        }
        else
        {
            if(!Control.Instance.Load())
            {
                WindowManager.Instance.MessageWindow.GetComponent<MessageWindow>().Open("Data Currupted", "Your save file is corrupted.\nFor assistance, contact us at\ninfo@studio.example ");
                GAPeriodicReport.Instance.ReportException("Data corrupted", false);
            }

        }


        if (Control.instance.data.GeneralInfo.LocalTime >0)
        {
            // Credits local-clock time, capped by the offline bank. E.g. with a bank of 3600 and
            // 5000 s elapsed, 3600 s are added and the bank drops to 0; with 1000 s elapsed, 1000
            // s are added and the bank keeps 2600.
            long timeToAdd = (long)TimeUtility.LocalTime -  Control.instance.data.GeneralInfo.LocalTime;

            //Time hack or negative time or no time deficit. 
            if (timeToAdd <=0 || Control.instance.data.GeneralInfo.OfflineTimeBank <= 0)
            {
                return;
            }

            if (timeToAdd > Control.instance.data.GeneralInfo.OfflineTimeBank)
            {
                timeToAdd = Control.instance.data.GeneralInfo.OfflineTimeBank;
                Control.instance.data.GeneralInfo.OfflineTimeBank = 0;

            }
            else
            {
                Control.instance.data.GeneralInfo.OfflineTimeBank -= timeToAdd;
            }
            Debug.Log(string.Format("{0:0} second added (L)", timeToAdd));
            AddTimeToWorker(timeToAdd);
        }
    else
        {
            // There is no saved local time yet, so both banks start full at one day.
            Control.instance.data.GeneralInfo.OfflineTimeBank = oneDay;
            Control.Instance.data.GeneralInfo.VideoTimeBank = oneDay;
        }
    }

    /// <summary>
    /// Apply the offline time. 
    /// </summary>
    public void Update()
    {
        if (!isInternetTimeApplied)
        {
            if (internetRequest != null && internetRequest.WWWObject != null && internetRequest.WWWObject.isDone)
            {
                
                long result=0;
                if(Int64.TryParse(internetRequest.WWWObject.text, out result))
                {
                    // Read before the bank is refilled below, for the 'Internet is back' notice.
                    bool offlineTimeBankWasEmpty = Control.Instance.data.GeneralInfo.OfflineTimeBank <= 0;
                    TimeUtility.InternetTime = result;
                    InitializeServices();

                    // A saved Time below this fixed stamp counts as no usable saved time: the
                    // current internet time is stored as Time, first play and last ascension, and
                    // nothing is credited.
                    if (Control.Instance.data.GeneralInfo.Time < 1438629487L)
                    {
                        Control.Instance.data.GeneralInfo.Time = (long)TimeUtility.Time;
                        Control.instance.data.GeneralInfo.TimeOfFirstPlay = (long)TimeUtility.Time;
                        Control.instance.data.GeneralInfo.LastAscensionTime = (long)TimeUtility.Time;
                    }
                    else
                    {
                        if (TimeUtility.Time - Control.Instance.data.GeneralInfo.Time < 0)
                        {
                            GAPeriodicReport.Instance.ReportException("Negative Time", false);
                        }

                        float timeToAdd = (float)Math.Max(0, TimeUtility.Time - Control.Instance.data.GeneralInfo.Time);

                        // Elapsed time first refills the offline bank to one day, and only the
                        // rest is credited. E.g. a bank of 80000 needs 6400: 10000 s elapsed
                        // refills it and credits 3600; 5000 s elapsed leaves timeToAdd at -1400,
                        // so the bank becomes 86400 - 1400 = 85000 and nothing is credited.
                        if (Control.instance.data.GeneralInfo.OfflineTimeBank < oneDay)
                        {
                            long timeDifference = oneDay - Control.instance.data.GeneralInfo.OfflineTimeBank;
              

                            timeToAdd -= timeDifference;
                            if(timeToAdd<0)
                            {
                                Control.instance.data.GeneralInfo.OfflineTimeBank = oneDay + (long)timeToAdd;

                            }
                            else
                            {
                                Control.instance.data.GeneralInfo.OfflineTimeBank = oneDay;
                            }
                            
                        }

                        if (timeToAdd > 0)
                        {
                            AddTimeToWorker(timeToAdd);
                            Debug.Log(string.Format("{0:0} second added (I)", timeToAdd));
                        }
                        Control.Instance.data.GeneralInfo.Time = (long)TimeUtility.Time;
                    }

                        // This is set only on a numeric reply, which stops the polling; a
                        // non-numeric reply restarts the request instead.
                        isInternetTimeApplied = true;
                    if(noInternetReload && Application.isMobilePlatform && Time.realtimeSinceStartup>4.0f)
                    {
                        if(offlineTimeBankWasEmpty)
                        {
                            WindowManager.Instance.MessageWindow.GetComponent<MessageWindow>().Open("Internet Detected", "Internet is back!!!\nYour offline time has been applied.");
                        }
                    }
                }
                else
                {
                    internetRequest.start();
                }
            }
        }
    

       // Runs once, after timeToWait seconds of realtime and after the save has finished loading;
       // GameLoaded is raised only after Initialize and the no-connection check.
       if (!gameInitialize && TimeHelper.realtimeSinceStartup > timeToWait && !Control.Instance.IsLoading)
        {
            Initialize();
            gameInitialize = true;
            // On mobile, with no time reply yet and an empty bank, offline progress cannot be
            // credited, so the player is told and noInternetReload is set for the later notice.
            if(!isInternetTimeApplied&& Application.isMobilePlatform && Control.Instance.data.GeneralInfo.OfflineTimeBank <=0)
            {
                noInternetReload = true;
                WindowManager.Instance.MessageWindow.GetComponent<MessageWindow>().Open("Internet Unavailable", "Internet is unavailable.\nOffline progress is saved until Internet is available.");
                GAPeriodicReport.Instance.ReportException("No Internet", false);
                Debug.Log("No Internet Detected");
            }
    
            Control.Instance.GameLoaded.Invoke();
        }

        if(gameInitialize)
        {
            if(Time.realtimeSinceStartup-lastSubmit >= 60.0f)
            {
                kongScore.Submit();
                lastSubmit = Time.realtimeSinceStartup;

                // Reuses the focus handler. With focusStatus true, it retries the time request
                // while no reply has been applied and refocuses the web input, but does not save.
                OnApplicationFocus(true);
            }
        }

        if (gameInitialize && !isPirated)
        {
            float timeToAdd = TimeHelper.realtimeSinceStartup - lastTime;
            AddTimeToWorker(timeToAdd);
            lastTime = TimeHelper.realtimeSinceStartup;

        }
    }

    public void OnApplicationFocus(bool focusStatus)
    {

        // Retries the time request on each focus change until a reply has been applied; losing
        // focus also saves the game.
        if(!isInternetTimeApplied)
        {
           internetRequest.start();
        }
        
            if(Application.platform == RuntimePlatform.WebGLPlayer)
            {
                Application.ExternalEval("document.getElementById('InputReceiver').focus();");
          
            }
           if (!focusStatus)
            {
                Control.Instance.Save();
            }
        
    }

    private void InitializeServices()
    {
        // Purchase services start only on non-web platforms, and only once a numeric time reply
        // has arrived.
        if (!Application.isWebPlayer && Application.platform != RuntimePlatform.WebGLPlayer)
        {
            soomlaInitializerScript.gameObject.SetActive(true);
            Model.BuyPremium.BuyPremiumEventHandler.Instance.Initialize();
        }
      
    }

    /// <summary>
    /// Adds timeToAdd to the video bank, capped at one day, then runs the mining, smelting,
    /// forging, enchanting and selling auto actions and advances spells. Time is cut into slices,
    /// each ending when the spell with the most activation time left runs out. E.g. 100 s with 30 s
    /// left gives a 30 s slice, then, once no spell remains, the last 70 s in one slice. The
    /// do-while allows at most 11 slices.
    /// </summary>
    void AddTimeToWorker(float timeToAdd)
    {
        Control.Instance.data.GeneralInfo.VideoTimeBank = Math.Min(oneDay, timeToAdd + Control.Instance.data.GeneralInfo.VideoTimeBank);




        float mostActivationTimeLeft;
        int count = 0;
        do
        {


            //If there is at least an active spell
            mostActivationTimeLeft = Spells.Instance.MostActivationTimeLeft();
            float timeAdded = timeToAdd;
            // With no spell active, or 0.1 s or less left, the full amount is used in one slice and
            // the loop ends below.
            if (mostActivationTimeLeft > 0.1)
            {
                timeAdded = Math.Min(mostActivationTimeLeft, timeToAdd);
                timeToAdd -= timeAdded;
            }


            MiningControl.Instance.AutoAction(timeAdded);
            SmeltingControl.Instance.AutoAction(timeAdded);
            ForgingControl.Instance.AutoAction(timeAdded);
            EnchantingControl.Instance.AutoAction(timeAdded);
            SellingControl.Instance.AutoAction(timeAdded);

            Spells.Instance.AddTime(timeAdded);


            // The loop stops once no spell has more than 0.1 s left, because that slice used all
            // the time, or when no time remains.
            if (mostActivationTimeLeft <= 0.1 || timeToAdd <= 0)
            {
                break;
            }
        }
        while (count++ < 10);
    }
}
