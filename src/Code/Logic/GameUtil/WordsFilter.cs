/*
 * Loads a sensitive-word list from the application's bundled assets, copies it to persistent
 * storage, and checks or masks player text against it; random-name parts are handled the same way.
 * MEMORYLEXICON is indexed by a word's half-width, lower-case first character and holds a
 * WordGroup with the rest of every word that starts with it. Filter, IsBadwordHere and
 * GetBadwordHere walk the text with shared cursor fields and call Check for each stored tail, so
 * calls must not overlap on one instance. Until LoadDictionary has run, they return the text
 * unchanged, false, or an empty string.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using System.Text;

public class WordsFilter : MonoBehaviour
{

    #region public function

    /// <summary>
    /// The first instance to wake becomes the shared instance; later instances keep their own data
    /// but do not replace it.
    /// </summary>
    public static WordsFilter instance;
    string txtPath = string.Empty;
    string dictionaryPath = string.Empty;
    /// <summary>
    /// Indexed directly by char code; each entry stays null until a word starting with that
    /// character is loaded.
    /// </summary>
    WordGroup[] MEMORYLEXICON = new WordGroup[65535];
    bool isInitDone;
    public string DictionaryPath
    {
        get { return dictionaryPath; }
        set { dictionaryPath = value; }
    }
    #endregion

    /// <summary>
    /// File names of the random-name parts; GetRandomName joins one random line from each, in this
    /// order.
    /// </summary>
    string[] randomNameTxtPath = new string[]
    {
        "part1.txt",
        "part2.txt",
        "part3.txt",
    };
    Dictionary<string, string[]> randomNameDic = new Dictionary<string, string[]>();
    void Awake()
    {
        txtPath = GetWriteToTxtPath();
        if (instance == null)
        {
            instance = this;
        }
    }
    // Use this for initialization
    IEnumerator Start()
    {
        // Loading starts 0.1 s of unscaled time after Start, so Time.timeScale does not delay it.
        yield return new WaitForSecondsRealtime(0.1f);
        StartCoroutine(LoadBadWordTxt());
    }

    /// <summary>
    /// 获取随机名字
    /// </summary>
    /// <returns></returns>
    public string GetRandomName()
    {
        string str = string.Empty;
        for (int i = 0; i < randomNameTxtPath.Length; i++)
        {
            // A part that has not been loaded or is empty is logged and skipped, so the name may
            // have fewer parts or be empty.
            if (!randomNameDic.ContainsKey(randomNameTxtPath[i]))
            {
                Debug.LogError(randomNameTxtPath[i] + "随机名字库尚未初始化");
                continue;
            }
            var arr = randomNameDic[randomNameTxtPath[i]];
            if (arr.Length == 0)
            {
                Debug.LogError(randomNameTxtPath[i] + "随机名字库无内容");
                continue;
            }
            str = str + arr[UnityEngine.Random.Range(0, arr.Length)];
        }
        return str;
    }

    /// <summary>
    /// 所有敏感词部分
    /// </summary>
    /// <returns></returns>
    IEnumerator LoadBadWordTxt()
    {
        // The bundled copy is always fetched but is written to persistent storage only when no
        // copy exists there. LoadDictionary then reads the persistent copy, so an existing
        // persistent file takes precedence over the bundled one.
        WWW www = new WWW(GetBadWordTxtPath());
        yield return www;
        if (string.IsNullOrEmpty(www.error) && www.isDone)
        {
            DebugGame.Log("txt加载成功:" + GetBadWordTxtPath());
            if (!File.Exists(txtPath))
            {
                DebugGame.Log("txt写入成功:" + txtPath);
                File.WriteAllText(txtPath, www.text);
            }

            LoadDictionary();
        }
        else
        {
            isInitDone = false;
            DebugGame.LogError("txt加载失败:" + GetBadWordTxtPath() + "/n" + www.error);
        }
    }

    /// <summary>
    /// 加载随机名字txt
    /// </summary>
    /// <param name="filename"></param>
    /// <returns></returns>
    IEnumerator LoadTxt(string filename)
    {
        // Uses the same copy-if-missing scheme for one random-name file. After one second of
        // scaled time, the persistent copy is read into randomNameDic.
        string writePath = GetWritePath(filename);
        WWW www = new WWW(GetTxtPath(filename));
        yield return www;
        if (string.IsNullOrEmpty(www.error) && www.isDone)
        {
            if (!File.Exists(writePath))
                File.WriteAllText(writePath, www.text);

            yield return new WaitForSeconds(1);
            LoadTxtToArray(filename);
        }
        else
        {
            DebugGame.LogError("txt加载失败:" + GetTxtPath(filename) + "/n" + www.error);
        }
    }

    /// <summary>
    /// 获取总表可写的同步路径
    /// </summary>
    /// <returns></returns>
    string GetWriteToTxtPath()
    {
        string path = Application.persistentDataPath;      //可读写路径路径
        return path + "/badwords.txt";
    }

    /// <summary>
    /// 获取总表本地读取路径
    /// </summary>
    /// <returns></returns>
    string GetBadWordTxtPath()
    {
        // A jar: URL into the assets folder of the Android package, read here through WWW; File
        // methods in this class read only the persistent copies.
        string path = "jar:file://" + Application.dataPath + "!/assets/";
        if (path != string.Empty)
        {
            path = path + "badwords.txt";
        }
        return path;
    }

    /// <summary>
    /// 获取可写的同步路径
    /// </summary>
    /// <param name="filename"></param>
    /// <returns></returns>
    string GetWritePath(string filename)
    {
        string path = Application.persistentDataPath;      //可读写路径路径
        return path + "/" + filename;
    }
    /// <summary>
    /// 获取本地读取路径
    /// </summary>
    /// <returns></returns>
    string GetTxtPath(string filename)
    {
        string path = "jar:file://" + Application.dataPath + "!/assets/";
        if (path != string.Empty)
        {
            path = path + filename;
        }

        return path;
    }

    /// <summary>
    /// 判断是否为汉字
    /// </summary>
    /// <param name="character"></param>
    /// <returns></returns>
    bool isCHS(char character)
    {
        // Accepts only U+4E00 to U+9FA5 of the CJK Unified Ideographs block. Check treats any
        // character that is not one of these, a digit or an ASCII letter as a separator.
        int temp = (int)character;
        if (temp < 0x4E00 || temp > 0x9FA5)
        {
            return false;
        }

        return true;
    }
    bool isNum(char character)
    {
        int temp = (int)character;
        if (temp < 0x30 || temp > 0x39)
        {
            return false;
        }

        return true;
    }
    bool isAlphabet(char character)
    {
        int temp = (int) character;
        if (!(temp >= 97 && temp <= 122 || temp >= 65 && temp <= 90))
        {
            return false;
        }
        return true;
    }

    // 全角转半角
    string ToDBC(string input)
    {
        // Maps the ideographic space (12288) to a normal space, and full-width forms 65281 to
        // 65374 down by 65248 to their ASCII counterparts. So 'Ａ' (65313) becomes 'A' (65), then
        // 'a' after ToLower. The mapping is one char per char, which keeps indexes in the
        // converted and original text aligned.
        char[] c = input.ToCharArray();
        for (int i = 0; i < c.Length; i++)
        {
            if (c[i] == 12288)
            {
                c[i] = (char)32;
            }
            else if (c[i] > 65280 && c[i] < 65375)
            {
                c[i] = (char)(c[i] - 65248);
            }
        }
        return new string(c).ToLower();
    }

    /// <summary>
    /// 随机名字部分
    /// </summary>
    /// <param name="filename"></param>
    void LoadTxtToArray(string filename)
    {
        if (File.Exists(GetWritePath(filename)))
        {
            // Reads the persistent copy with Encoding.Default and replaces any earlier array for
            // the same file.
            var strs = File.ReadAllLines(GetWritePath(filename), Encoding.Default);
            if (randomNameDic.ContainsKey(filename))
            {
                randomNameDic[filename] = strs;
            }
            else
            {
                randomNameDic.Add(filename, strs);
            }
        }
    }
    #region BadWord

    List<string> illegalWords = new List<string>();
    public List<string> IllegalWords
    {
        get { return illegalWords; }
    }
    /// <summary>
    /// 转换为敏感词库
    /// </summary>
    void LoadDictionary()
    {
        if (File.Exists(txtPath))
        {
            // The lexicon is cleared before reading, so a reload replaces the previous words
            // instead of adding to them.
            isInitDone = true;
            System.Array.Clear(MEMORYLEXICON, 0, MEMORYLEXICON.Length);
            var strs = File.ReadAllLines(txtPath, Encoding.Default);
            for (int i = 0; i < strs.Length; i++)
            {
                // Each line is normalized with ToDBC; its first character picks the slot and only
                // the remaining characters are stored, so a one-character word is stored as an
                // empty tail. Empty lines are skipped.
                var s = ToDBC(strs[i]);
                if (s.Length > 0)
                {
                    var g = MEMORYLEXICON[s[0]];
                    if (g == null)
                    {
                        g = new WordGroup();
                        MEMORYLEXICON[s[0]] = g;
                    }
                    g.Add(s.Substring(1));
                }
            }
        }
    }

    /// <summary>
    /// Shared scan state: cursor is the index of the current first character, nextCursor the next
    /// index Check reads, and wordlenght how many characters after cursor the match spans.
    /// </summary>
    string sourctText = string.Empty;
    int cursor;
    int wordlenght;
    int nextCursor;

    public string SourctText
    {
        get { return sourctText; }
        set { sourctText = value; }
    }
    /// <summary>
    /// Matches blackWord, the tail of a word, against the text after cursor, skipping any run of
    /// separator characters before each tail character; wordlenght counts both matched and skipped
    /// characters. Example: 'abc' is stored as 'a' + 'bc'; with text 'xa-bc' and cursor 1, '-' is
    /// skipped, 'b' and 'c' match, wordlenght ends at 3, and the result is true.
    /// </summary>
    bool Check(string blackWord)
    {
        wordlenght = 0;
        nextCursor = cursor + 1;
        bool flag = false;
        int index = 0;
        string text = ToDBC(this.sourctText);

        for (int i = 0; i < blackWord.Length; i++)
        {
            int spaceLength = 0;
            if (nextCursor >= this.sourctText.Length)
            {
                break;
            }
            for (int j = nextCursor; j < this.sourctText.Length; j++)
            {
                if (this.isCHS(text[j]) || this.isNum(text[j]) || isAlphabet(text[j]))
                {
                    break;
                }
                else
                {
                    spaceLength++;
                }
                if ((nextCursor + spaceLength) >= this.sourctText.Length)
                {
                    break;
                }
                wordlenght += 1;
            }
            if ((nextCursor + spaceLength) >= this.sourctText.Length)
            {
                break;
            }
            if (blackWord[i] == text[nextCursor + spaceLength])
            {
                index = i;
                flag = true;
            }
            else
            {
                flag = false;
                break;
            }
            nextCursor = (nextCursor + 1) + spaceLength;
            wordlenght++;
        }

        // A match that runs off the end of the text stops before the last tail character, so index
        // stays short of it and the result is false.
        if (index != (blackWord.Length - 1))
        {
            flag = false;
        }
        return flag;
    }

    #endregion
    public string Filter(string checktext, char replaceChar)
    {
        if (!isInitDone)
        {
            return checktext;
        }
        ResetData();
        sourctText = checktext;
        if (this.sourctText != string.Empty)
        {
            // The converted text picks the lexicon slot, but masking writes into a copy of the
            // original characters, so text outside masked spans keeps its original width and case.
            char[] source = this.sourctText.ToCharArray();
            for (int k = 0; k < SourctText.Length; k++)
            {
                var wg = MEMORYLEXICON[ToDBC(SourctText)[k]];
                if (wg != null)
                {
                    for (int i = 0; i < wg.Count(); i++)
                    {
                        var str = wg.GetWord(i);
                        // An empty tail means a one-character word. Check is not called for it, so
                        // wordlenght is reset here and only the current character is masked.
                        if (str.Length == 0)
                        {
                            wordlenght = 0;
                        }
                        if (str.Length == 0 || Check(str))
                        {
                            string replaceText = string.Empty;
                            // Masks wordlenght + 1 characters starting at cursor: the first
                            // character plus everything Check spanned, including separators. In
                            // the 'xa-bc' example, 'a-bc' becomes four replaceChar.
                            for (int j = 0; j < (wordlenght + 1); j++)
                            {
                                if (source.Length > (j + cursor))
                                {
                                    replaceText = replaceText + source[j + cursor].ToString();
                                    source[j + cursor] = replaceChar;
                                }
                            }
                            // cursor and k both move past the masked span, and the remaining words
                            // of the group are then tried from the new position.
                            cursor += wordlenght;
                            k += wordlenght;
                        }
                    }
                }
                // cursor mirrors k so that Check reads from the current position.
                cursor++;
            }
            return new string(source);
        }
        return string.Empty;
    }

    /// <summary>
    /// 查询是否出现敏感词
    /// </summary>
    /// <param name="checktext"></param>
    /// <returns></returns>
    public bool IsBadwordHere(string checktext)
    {
        if (!isInitDone)
        {
            return false;
        }
        ResetData();
        sourctText = checktext;
        if (this.sourctText != string.Empty)
        {
            this.sourctText.ToCharArray();
            for (int k = 0; k < SourctText.Length; k++)
            {
                var wg = MEMORYLEXICON[ToDBC(SourctText)[k]];
                if (wg != null)
                {
                    for (int i = 0; i < wg.Count(); i++)
                    {
                        var str = wg.GetWord(i);
                        // Returns on the first match; an empty tail matches as soon as its first
                        // character is present.
                        if (str.Length == 0 || Check(str))
                        {
                            return true;
                        }
                    }
                }
                cursor++;
            }
        }
        return false;
    }
    /// <summary>
    /// 查询是否出现敏感词
    /// </summary>
    /// <param name="checktext"></param>
    /// <returns></returns>
    public string GetBadwordHere(string checktext)
    {
        if (!isInitDone)
        {
            return string.Empty;
        }
        ResetData();
        sourctText = checktext;
        if (this.sourctText != string.Empty)
        {
            this.sourctText.ToCharArray();
            for (int k = 0; k < SourctText.Length; k++)
            {
                var wg = MEMORYLEXICON[ToDBC(SourctText)[k]];
                if (wg != null)
                {
                    for (int i = 0; i < wg.Count(); i++)
                    {
                        var str = wg.GetWord(i);
                        if (str.Length == 0 || Check(str))
                        {
                            // Rebuilds the word from the original first character and the stored
                            // tail, so separators skipped by Check are left out and the tail is in
                            // its normalized form.
                            return this.SourctText[k].ToString() + wg.GetWord(i);
                        }
                    }
                }
                cursor++;
            }
        }
        return string.Empty;
    }
    /// <summary>
    /// 重置查询记录参数
    /// </summary>
    void ResetData()
    {
        cursor = 0;
        wordlenght = 0;
        nextCursor = 0;
    }
}
class WordGroup
{
    List<string> groupList;

    public WordGroup()
    {
        groupList = new List<string>();
    }

    public void Add(string word)
    {
        groupList.Add(word);
    }

    public int Count()
    {
        return groupList.Count;
    }

    public string GetWord(int index)
    {
        return groupList[index];
    }
}
