/*
 * Loads the localized UI strings and conversation strings for one language from two CSV text
 * assets under Resources, and serves them by row index. Awake restores the saved language from ES3
 * and calls LoadStart, which only clears both lists and sets the state to Load. The files are
 * actually read on the next Update through Load, which parses each file line by line, saves the
 * language again, moves the state to End and invokes the reload event. Until then the getters
 * return "NULL", and listeners added with SetCallBack refresh their text after each completed
 * load.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using TMPro;
using UnityEngine.Events; 

/// <summary>
/// Scene-wide holder of the current language's text tables and fonts; Ins points at the first
/// instance whose Awake runs.
/// </summary>
public class TextManager : MonoBehaviour
{
    public static TextManager Ins;
    private TextAsset csvFile;
    private TextAsset ConvasationCsvFile;

    /// <summary>
    /// Raised once at the end of each completed load. It is created in Awake, so SetCallBack must
    /// not be called before this object's Awake has run.
    /// </summary>
    private UnityEvent mReloadEvent; 


    public enum LanguageType
    {
        JP,
        EN,
        SCN,
    }

    /// <summary>
    /// Holds one entry per CSV line, containing that line's comma-separated fields; the getters
    /// read only field 0.
    /// </summary>
    private List<string[]> mWordList = new List<string[]>();
    private List<string[]> mConvasationList = new List<string[]>(); 


    public enum Type
    {
        start = 0,
        option,
        language,
        japanese,
        english,
        simpleChinese,
        returnText,
        deleteText,
    }

    public enum state
    {
        Wait,
        Load,
        End
    }

    public TMP_FontAsset mJpFont;
    public TMP_FontAsset mEnFont;
    public TMP_FontAsset mChFont;


    /// <summary>
    /// Selects both the CSV pair and the font, and is stored in ES3 as its int value.
    /// </summary>
    public LanguageType mLanguageType;
    public state mState;

    private void Awake()
    {
        if (Ins == null)
        {
            Ins = this;
        }

        // When no value is saved, Japanese is used, and the save below writes it so the key exists
        // on the next launch.
        if (ES3.KeyExists("LangeageOption"))
        {
            mLanguageType = (LanguageType)ES3.Load<int>("LangeageOption");
            LoadStart(mLanguageType); 
        }
        else
        {
            LoadStart(LanguageType.JP); 
        }

        ES3.Save<int>("LangeageOption", (int)mLanguageType);


        mReloadEvent = new UnityEvent();
       
    }
    
    public void SetCallBack(UnityAction action)
    {
        mReloadEvent.AddListener(action); 
    }

    public void CallBackClear()
    {
        mReloadEvent.RemoveAllListeners(); 
    }
    
    public string GetWord(int i)
    {
        // Row i must already be loaded, because only the ready state and the first field are
        // checked here, not the index.
        if (IsReady() == true && mWordList[i][0] != null)
        {
            return mWordList[i][0]; 
        }
        else
        {
            return "NULL"; 
        }
    }

    public string GetConvesetionText(int i)
    {
        if (IsReady() == true && mConvasationList[i][0] != null)
        {
            return mConvasationList[i][0]; 
        }
        else
        {
            return "NULL"; 
        }
    }

    public bool IsReady()
    {
        return (mState == state.End);
    }

    /// <summary>
    /// Only schedules a reload: the lists are emptied now, so both getters report "NULL" until the
    /// next Update finishes Load.
    /// </summary>
    public void LoadStart(LanguageType type)
    {
        mState = state.Load;
        mLanguageType = type;
        mWordList.Clear(); 
        mConvasationList.Clear(); 
    }
    

    public void SetFont(TextMeshProUGUI[] texts)
    {
        for (int i = 0; i < texts.Length; i++)
        {
            texts[i].font = GetFont();
        }
    }

    /// <summary>
    /// Picks the TMP font that matches mLanguageType, so SetFont applies the same font to every
    /// text in the array.
    /// </summary>
    public TMP_FontAsset GetFont()
    {
        if (mLanguageType == LanguageType.JP)
        {
            return mJpFont; 
        }
        else if(mLanguageType == LanguageType.EN)
        {
            return mEnFont; 
        }
        else if (mLanguageType == LanguageType.SCN)
        {
            return mChFont; 
        }
        else
        {
            // Reached only for an int that matches no declared language, such as a saved value
            // outside the enum.
            return mJpFont; 
        }
    }

    public void Update()
    {
        Load(); 
    }

    public void Load()
    {
        switch (mState)
        {
            case state.Wait:
                break;

            case state.Load:
                // Each language maps to a fixed pair of Resources paths: system text for GetWord
                // and talk text for GetConvesetionText.
                switch (mLanguageType)
                {
                    case LanguageType.JP:
                        csvFile = Resources.Load("Laguage/system_text - Japanese") as TextAsset;               //文字のCSVファイル
                        ConvasationCsvFile = Resources.Load("Laguage/talk_language - Jp") as TextAsset;         //会話(ボイス)の文字列
                        break;

                    case LanguageType.EN:
                        csvFile = Resources.Load("Laguage/system_text - English") as TextAsset;
                        ConvasationCsvFile = Resources.Load("Laguage/talk_language - English") as TextAsset;
                        break;

                    case LanguageType.SCN:
                        csvFile = Resources.Load("Laguage/system_text - SimplifiedChinese") as TextAsset;
                        ConvasationCsvFile = Resources.Load("Laguage/talk_language - SimplifiedChinese") as TextAsset;
                        break;
                }


                StringReader reader = new StringReader(csvFile.text);
                while (reader.Peek() != -1)                                                                                     //CSVファイルの最後まで読み込むまで
                {
                    string line = reader.ReadLine();                                                                            //CSVファイルを一行ずつ読む
                    // Splits on every comma with no quote handling, so "Start,Begin" becomes
                    // ["Start","Begin"] and GetWord returns "Start". A comma inside the text would
                    // cut field 0 short.
                    mWordList.Add(line.Split(','));
                }

                StringReader ConvasationReader = new StringReader(ConvasationCsvFile.text);
                while (ConvasationReader.Peek() != -1)                                                                          //CSVファイルの最後まで読み込むまで
                {
                    string line = ConvasationReader.ReadLine();                                                                 //CSVファイルを一行ずつ読む
                    mConvasationList.Add(line.Split(','));
                }

                ES3.Save<int>("LangeageOption", (int)mLanguageType);
                // End is set before the invoke so that listeners can read the new rows through
                // GetWord during their callback.
                mState = state.End;

               mReloadEvent.Invoke();

               
                break;

            case state.End:    
                break;
            default:
                break; 
        }
    }
}
