/*
 * Plays the beat graph as a chain of clips. Each beat goes to the next of eight AudioSources in
 * turn, and once that source has played beatDuration seconds the next node is picked from the
 * current node's transitions by a level value. The level lives in static fields, so other code
 * such as the test GUI changes it through the static methods, while adjustLevel lowers it by one
 * every four beats. playNextNode smooths changes: it holds each layer for a minimum number of
 * beats, moves at most one layer per beat, and pushes the level after a long run on one layer.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BeatManager : MonoBehaviour {

    /// <summary>
    /// condition may climb maxConditionStack steps above maxCondition as a buffer; at 6, two
    /// decreases still leave getLevel at 4.
    /// </summary>
    private const int maxCondition = 4;
    private const int maxConditionStack = 2;

	private const int minConsecutiveBeats = 2;
	private const int maxConsecutiveBeats = 8;

	private float adjustIntervall;

    /// <summary>
    /// This is the layer chosen for the previous beat, and the limits in playNextNode are measured
    /// from it.
    /// </summary>
    private static int lastCondition;

    private int maxSoundSources = 8;

	private float musicVolumeFactor = 0.5f;

	private float beatDuration = 3.902439f;
	public float crossfadeTime = 0.1f;

	private static int condition = 0;
	private int sourceIndex = 0;

	private int musicId;
	private int volumeId;

	private int numberOfConsecutiveBeats = 0;

	private List<AudioSource> sources;
	private BeatNode currentBeatNode;
	private AudioSource currentSource;
	private AudioClip currentClip;
	private AudioClip nextClip;

	public BeatNode initialBeatNode;

	public static void resetLevel()
	{
		condition = 0;
	}

	public static int getLevel()
	{
		return Mathf.Min(maxCondition, condition); //this is the enabled condition, not the actual condition
	}

	public static void increaseLevel()
	{
		if(condition < maxCondition + maxConditionStack) condition++;
	}

	public static void decreaseLevel()
	{
		if(condition > 0) condition--;
	}

	private void Awake()
	{
		DontDestroyOnLoad(gameObject);
		// Four beats, about 15.6 seconds, pass between automatic level decreases.
		adjustIntervall = 4f * beatDuration;
		NotificationCenter.defaultCenter.registerForNotification(gameObject, "NOTIFICATION_ADJUSTED_MUSIC_VOLUME", onMusicVolumeAdjusted);
	}

	private void Start()
	{
		musicVolumeFactor = GameModel.Instance.musicVolume;

		sources = new List<AudioSource>();
        for (int i = 0; i < maxSoundSources; i++)
        {
			AudioSource source = gameObject.AddComponent<AudioSource>();
			sources.Add(source);
			source.volume = 0;
        }

		sourceIndex = 0;
		playNode(initialBeatNode);

		//dynamically adjust level
		adjustLevel();

		//fade in
		LeanTween.cancel(gameObject, musicId);
		// Fades the global listener volume to 1 over 12 seconds; VolumeManager also writes
		// AudioListener.volume.
		LTDescr d = LeanTween.value(gameObject, adjustVolume, AudioListener.volume, 1, 12);
		musicId = d.uniqueId;
	}

	private void onMusicVolumeAdjusted(GameObject sender = null)
	{
		musicVolumeFactor = GameModel.Instance.musicVolume;

		foreach(AudioSource source in sources)
		{
			// Every source, idle or playing, is set to the new music volume at once.
			source.volume = musicVolumeFactor;
		}
	}

	private void adjustVolume(float value)
	{
		AudioListener.volume = value;
	}

	private void adjustLevel()
	{
        decreaseLevel();
		// It reschedules itself, so the level keeps decaying for as long as the object lives.
		LeanTween.delayedCall(adjustIntervall, adjustLevel);
	}

	private AudioSource nextSource()
	{
		sourceIndex++; 
		// Round robin: with eight sources, one is reused only after seven later beats, so earlier
		// clips play on under the new one.
		if(sourceIndex >= sources.Count) sourceIndex = 0;
		return sources[sourceIndex];
	}

	private void toggleVolume(float value)
	{
		if(currentSource != null)
		{
			// The fade value is scaled by the music setting, so 1 yields the configured music
			// volume.
			currentSource.volume = value * musicVolumeFactor;
		}
	}

	private void playNextNode()
	{
		if(currentBeatNode.transitions == null) return;

		int conditionToCheck = getLevel();
		// The level may move only one layer per beat: with last layer 1 and level 4, layer 2 is
		// checked.
		if(conditionToCheck - lastCondition > 1) conditionToCheck = lastCondition + 1;
		if(lastCondition - conditionToCheck > 1) conditionToCheck = lastCondition - 1;
		conditionToCheck = Mathf.Max(conditionToCheck, 0);

		// The count is compared before this beat is added, so a new layer plays at least two beats
		// before another change.
		if(numberOfConsecutiveBeats < minConsecutiveBeats) conditionToCheck = lastCondition;

		if(conditionToCheck == lastCondition) numberOfConsecutiveBeats++;
		else numberOfConsecutiveBeats = 1;

        // After more than eight beats on one layer, the level is raised, or lowered when already
        // at the top layer, so a long run ends with a change.
        if (numberOfConsecutiveBeats > maxConsecutiveBeats)
        {
            if (conditionToCheck < maxCondition)
            {
                increaseLevel();
            }
            else
            {
                decreaseLevel();
            }
        }

        lastCondition = conditionToCheck;
 
		// The first transition with a matching condition wins; BeatInitializer gives each node at
		// most one per condition.
		for(int i = 0; i < currentBeatNode.transitions.Count; i++)
		{
			BeatTransition trans = currentBeatNode.transitions[i];
			if(trans.condition == conditionToCheck)
			{
				playNode(trans.targetNode);
				return;
			}
		}

		Debug.Log("[BeatManager] No transition found!  conditionToCheck: "+conditionToCheck+"  currentBeatNode: " + currentBeatNode);

		//No transition found! Reset!
		resetLevel();
		sourceIndex = 0;
		playNode(initialBeatNode);
	}

	private void playNode(BeatNode node)
	{
		currentSource = nextSource();
		currentBeatNode = node;
		currentSource.clip = node.getClip();
		currentSource.loop = false;
		currentSource.Play();

		// This is cancelled first because toggleVolume writes to whatever currentSource is, so an
		// old fade would keep changing the new source.
		LeanTween.cancel(gameObject, volumeId);
		LTDescr d = LeanTween.value(gameObject, toggleVolume, currentSource.volume, 1, crossfadeTime);
		volumeId = d.uniqueId;

		StartCoroutine(checkIsPlaying());
	}

	private IEnumerator checkIsPlaying()
	{
		// This is polled each frame; the next beat starts after beatDuration seconds of playback,
		// not at the clip's end.
		while(currentSource.time < beatDuration)
		{
			yield return null;
		}

		playNextNode();
	}
}

/// <summary>
/// A node of the beat graph holds a clip and its outgoing transitions, whose conditions
/// playNextNode matches against the chosen layer.
/// </summary>
public class BeatNode
{
	private AudioClip _clip;

	public List<BeatTransition> transitions;

	public BeatNode()
	{
		transitions = new List<BeatTransition>();
	}

	public AudioClip getClip()
	{
		return _clip;
	}

	public void setClip(AudioClip clip)
	{
		_clip = clip;
	}
}

/// <summary>
/// An edge of the beat graph is taken when its condition equals the layer chosen for the next beat.
/// </summary>
public class BeatTransition
{
	public int condition;
	public BeatNode targetNode;
}
