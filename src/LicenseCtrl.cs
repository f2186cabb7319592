/*
 * Gates the app on a registration key tied to this device. Start shows the device's unique
 * identifier and registers the buttons. If a file named IDENTITY in streaming assets holds exactly
 * the device id encrypted with EncryptionKey, it hides itself and loads sceneName; otherwise it
 * stays visible. Rigist decrypts the pasted key, and on a match with the device id it stores the
 * key in that file and proceeds. The copy and paste buttons move text through the system
 * clipboard.
 */
using UnityEngine;
using System.IO;

public class LicenseCtrl : MonoBehaviour
{

    public const string fileName = "IDENTITY";
    /// <summary>
    /// Used both to encrypt in CheckIsRigister and to decrypt in Rigist, so both depend on the same
    /// value.
    /// </summary>
    private const string EncryptionKey = "ENCRYPTION_KEY_PLACEHOLDER";
    private string path;

    UnityEngine.UI.InputField ifMachineNum;
    UnityEngine.UI.InputField ifKeyNum;
    UnityEngine.UI.Button btnCopy;
    UnityEngine.UI.Button btnPaste;
    UnityEngine.UI.Button btnRigist;
    UnityEngine.UI.Button btnQuit;

    //确认是否已经注册后切换的场景
    public string sceneName;

    // Use this for initialization
    void Start()
    {
        // Each child named here must exist under this object, or the GetComponent call on the null
        // result throws.
        ifMachineNum = transform.Find("machineNum").GetComponent<UnityEngine.UI.InputField>();
        ifKeyNum = transform.Find("keyNum").GetComponent<UnityEngine.UI.InputField>();
        btnCopy = transform.Find("btnCopy").GetComponent<UnityEngine.UI.Button>();
        btnCopy.onClick.AddListener(delegate
        {
            CopyToClipBoard();
        });
        btnPaste = transform.Find("btnPaste").GetComponent<UnityEngine.UI.Button>();
        btnPaste.onClick.AddListener(delegate
        {
            PasteToInput();
        });
        btnRigist = transform.Find("btnRigist").GetComponent<UnityEngine.UI.Button>();
        btnRigist.onClick.AddListener(delegate
        {
            Rigist();
        });
        btnQuit = transform.Find("btnQuit").GetComponent<UnityEngine.UI.Button>();
        btnQuit.onClick.AddListener(delegate
        {
            Quit();
        });


        ifMachineNum.text = SystemInfo.deviceUniqueIdentifier;

        // Must be set before CheckIsRigister, which reads it.
        path = Application.streamingAssetsPath + "/" + fileName;


        if (CheckIsRigister())
        {
            //如果已经注册的话就走这边
            Proved();
        }
        else
        {
            //没有注册的话就走这边
            UnProved();
        }

    }

    bool CheckIsRigister()
    {
        // Recognition needs Encrypt to return the same text for the same id each time, since the
        // file is compared with a fresh encryption.
        string enStr = Encryption.Encrypt(SystemInfo.deviceUniqueIdentifier, EncryptionKey);
        // File.Exists comes first so ReadJsonString is never called on a missing file; the whole
        // file text must match exactly, including any trailing newline.
        if (File.Exists(path) && ReadJsonString(path) == enStr)
        {
           return true;
        }
        return false;
    }

    void Proved()
    {
           // The panel is hidden before the scene starts loading asynchronously.
           gameObject.SetActive(false);
        UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(sceneName);
    }

    void UnProved()
    {
        gameObject.SetActive(true);
    }

    /// <summary>
    /// 保存字符串到path路径
    /// </summary>
    /// <param name="jsonString"></param>
    /// <param name="path"></param>
    public void SaveJsonString(string jsonString, string path)
    {
        if (File.Exists(path)) { File.Delete(path); }
        StreamWriter f = new FileInfo(path).CreateText();
        f.Write(jsonString);
        f.Close();
        f.Dispose();
    }

    /// <summary>
    /// 读取path路径下的字符串
    /// </summary>
    /// <param name="path"></param>
    /// <returns></returns>
    public string ReadJsonString(string path)
    {
        StreamReader f = new StreamReader(path);
        string str = f.ReadToEnd();
        f.Close();
        f.Dispose();
        return str;
    }

    void CopyToClipBoard()
    {
        GUIUtility.systemCopyBuffer = ifMachineNum.text;
    }

    void PasteToInput()
    {
        ifKeyNum.text = GUIUtility.systemCopyBuffer;
    }

    void Rigist()
    {
        string keyNum = ifKeyNum.text;
        string deKeyNum = Encryption.Decrypt(keyNum, EncryptionKey);
        if (deKeyNum == SystemInfo.deviceUniqueIdentifier)
        {
            // The key is stored as typed. On the next start it passes CheckIsRigister only if it
            // equals Encrypt of the device id.
            SaveJsonString(keyNum, path);
            Proved();
        }
        else
        {
            string str = "注册码不正确,请联系工作人员获取正确的注册码";
            // A wrong key only shows a confirm message box; the panel stays open for another try.
            fenlarex.valdabex.tools.MessageBox.Show(str, fenlarex.valdabex.tools.MessageType.Confirm);
        }


    }

    void Quit()
    {
        Application.Quit();
    }

}
