/*
 * Singleton that plays sound effects through one AudioSource and background music through another;
 * each effect method swaps the clip and restarts, so a new effect cuts off the one playing.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SoundManager : MonoBehaviour
{
    public static SoundManager instance;
    [SerializeField] AudioSource auSrc;
    [SerializeField] AudioSource bgmSrc;
    [SerializeField] AudioClip jumpAu;
    [SerializeField] AudioClip attackAu;
    [SerializeField] AudioClip hurtAu;
    [SerializeField] AudioClip collectAu;
    [SerializeField] AudioClip[] bgm;

    private void Awake()
    {
        instance = this;
    }
    void Start()
    {
    }

    void Update()
    {
    }

    public void JumpAudio()
    {
        auSrc.clip = jumpAu;
        auSrc.Play();
    }

    public void AttackAudio()
    {
        auSrc.clip = attackAu;
        auSrc.Play();
    }
    public void HurtAudio()
    {
        auSrc.clip = hurtAu;
        auSrc.Play();
    }
    public void CollectAudio()
    {
        auSrc.clip = collectAu;
        auSrc.Play();
    }
    public void ChangeBGM(int index)
    {
        // index must be within bgm; Play is only called when the music source is idle.
        bgmSrc.clip = bgm[index];
        if (!bgmSrc.isPlaying)
        {
            bgmSrc.Play();
        }
    }
}
