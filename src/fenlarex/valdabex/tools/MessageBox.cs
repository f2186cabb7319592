/*
 * Show builds a new root object at the screen centre holding an Image, a Text child with the
 * message and a btnConfirm child 100 units below. The button's listener destroys the root, and its
 * children go with it. Each call makes a separate box.
 */
using UnityEngine;
using UnityEngine.UI;

namespace fenlarex.valdabex.tools
{
    public enum MessageType
    {
        Confirm
    }

    /// <summary>
    /// 提示框: 屏幕中间显示消息和一个确认按钮, 点击确认后关闭
    /// </summary>
    public static class MessageBox
    {
        public static void Show(string message, MessageType type)
        {
            GameObject box = new GameObject("MessageBox");
            box.AddComponent<Image>();
            // Screen sizes are ints, so an odd width such as 1921 gives 960.
            box.transform.position = new Vector3(Screen.width / 2, Screen.height / 2, 0);

            GameObject text = new GameObject("Text");
            text.AddComponent<Text>().text = message;
            text.transform.SetParent(box.transform, false);

            GameObject btnConfirm = new GameObject("btnConfirm");
            btnConfirm.AddComponent<Image>();
            btnConfirm.AddComponent<Button>().onClick.AddListener(delegate
            {
                Object.Destroy(box);
            });
            btnConfirm.transform.SetParent(box.transform, false);
            btnConfirm.transform.localPosition = new Vector3(0, -100, 0);
        }
    }
}
