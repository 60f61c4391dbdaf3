/*
 * Holds the game's sound effect sources and exposes the manager through a static instance. Other
 * scripts reach it through that instance, both via the play helpers and directly through fields
 * such as startSound. Each helper plays a single source, except the crowd helper, which picks one
 * at random.
 */
using UnityEngine;

public class SoundFxManager : MonoBehaviour {
    static internal SoundFxManager instance;

    public AudioSource[] normalStuntSounds;
    public AudioSource[] flipStuntSounds;
    public AudioSource starSound;
    public AudioSource pointClickSound;
    public AudioSource levelClearSound;
    public AudioSource levelFailSound;
    public AudioSource finalScoreSound;
    public AudioSource levelAdvanceSound;
    public AudioSource tutorialPopUpChangeSound;

    public AudioSource lutzSound;
    public AudioSource spinSound;
    public AudioSource skatingSound;
    public AudioSource stuntskateSound;

    public AudioSource fallSound1;
    public AudioSource beepSound;
    public AudioSource bounsSound;
    public AudioSource clockTickSound;
    public AudioSource finalBeep;

    public AudioSource startSound;
    public AudioSource[] crowdHappySounds;
    void Awake() {
        // Every Awake overwrites instance, so with several managers the last one to wake is the
        // one used.
        instance = this;
    }

    internal void PlayCrowdHappySound() {
        // With int arguments, Random.Range excludes its maximum, so any array element can be
        // chosen; an empty array throws.
        crowdHappySounds[Random.Range(0, crowdHappySounds.Length)].Play();
    }
    internal void PlayLevelAdvanceSound() {
        levelAdvanceSound.Play();
    }
    internal void PlayFinalScoreSound() {
        finalScoreSound.Play();
    }
    internal void PlayLevelClearSound() {
        levelClearSound.Play();
    }

    internal void PlayLevelFailSound() {
        levelFailSound.Play();
    }
}
