/*
 * Loops a list of audio clips as background sound, giving each clip its own AudioSource on this
 * GameObject in Start, and toggles them with a pair of play and stop buttons. The static
 * ifPlaySong flag is shared by every instance. SwapSongState reads that flag to choose between
 * pausing and playing, then swaps which button is visible.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 用于音效的开关
/// </summary>
public class SongControl : MonoBehaviour
{
    /// <summary>
    /// 是否播放音效 全局变量
    /// </summary>
    public static bool ifPlaySong = true;
    [Header("[需要控制的声音]")]
    public List<AudioClip> audioClipList = new List<AudioClip>();
    private List<AudioSource> audioSourceList = new List<AudioSource>();

    [Header("[播放音乐按钮]")]
    public Button playMusicBtn;
    [Header("[关闭音乐按钮]")]
    public Button stopMusicBtn;
    // Start is called before the first frame update
    void Start()
    {
         //声音数量创建AudioSource组件
        //音乐保存进List
        //按要求调取List中对应位置上的音乐
        foreach (var clip in audioClipList)
        {
            // Each clip gets its own source, so all clips play at the same time rather than one
            // after another.
            var source = gameObject.AddComponent<AudioSource>();
            source.clip = clip;
            source.loop = true;
            //添加的音乐片段放在List中
            audioSourceList.Add(source);
        }

        //背景音乐
        SongPlay();

    }

    //播放音乐
    public void SongPlay()
    {
        //循环播放播放list中的音乐
        foreach (var audio in audioSourceList)
        {
            // The volume is set back to 0.1 on every play call, so any other volume set on these
            // sources is overwritten.
            audio.volume = 0.1f;
            audio.Play();
        }
        ifPlaySong = true;
        playMusicBtn.gameObject.SetActive(true);
        stopMusicBtn.gameObject.SetActive(false);
    }

    //停止音乐
    public void SongStop()
    {
        //循环停止播放list中的音乐
        foreach (var audio in audioSourceList)
        {
            audio.Stop();
        }
        // Unlike SongPlay and SwapSongState, this leaves the visibility of the buttons unchanged.
        ifPlaySong = false;
    }

    //暂停音乐
    public void SongPause()
    {
        //循环暂停播放list中的音乐
        foreach (var audio in audioSourceList)
        {
            // Pause keeps each source's playback position, so the next Play resumes from there,
            // whereas Stop starts from the beginning again.
            audio.Pause();
        }
        ifPlaySong = false;
    }


    /// <summary>
    /// 设置实例暂停/播放
    /// </summary>
    public void SwapSongState()
    {
        //是否播放音效的bool
        if (ifPlaySong)
        {
            SongPause();
            playMusicBtn.gameObject.SetActive(false);
            stopMusicBtn.gameObject.SetActive(true);
        }
        else
        {
            SongPlay();
            playMusicBtn.gameObject.SetActive(true);
            stopMusicBtn.gameObject.SetActive(false);
        }
    }
}
