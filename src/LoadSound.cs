/*
 * Holds background music clips and a narration clip set in the Inspector and hands them to the
 * shared SoundControl when pushSound is called. When the object is destroyed it drops those
 * references and unloads the narration's audio data.
 */
using System.Collections.Generic;   //C# 集合库
using UnityEngine;

public class LoadSound : MonoBehaviour {

    /// <summary>
    /// 序列化才可以拖拽到Inspector面板中
    /// </summary>
    [SerializeField]
    private AudioClip[] BGM;
    [SerializeField]
    private AudioClip pangbai;

    private SoundControl soundControl;


    void Awake()
    {
        soundControl = SoundControl.GetInstance();
    }

    // Use this for initialization
    void Start () { }

    /// <summary>
    /// 推送背景声音
    /// </summary>
    public void pushSound()
    {
        soundControl.pushBGM(BGM);
        // Music is pushed before narration, and both go to the SoundControl instance cached in
        // Awake.
        soundControl.pushPB(pangbai);
    }

   public void OnDestroy()
    {
       //释放数据
        soundControl = null;
        if (BGM.Length > 0 && BGM!=null)
        {
          
        }
        BGM = null;
        if (pangbai!=null)
        {
            pangbai.UnloadAudioData();
        }
        pangbai = null;
    }
}
