// 普通のクラス
[System.SerializableAttribute]
public class SoundSetting
{
	public UnityEngine.AudioClip	Sound = null;
	public float					Volume = 1.0f;
}

/// <summary>
/// Keeps a pool of BufferSize slots plus three clip tables, one each for BGM, SE and ENV, all held
/// in static fields so the static play, stop and fade calls reach them without an instance; the
/// public g_ fields are only the Inspector input that Initialize copies from.
/// </summary>
public class SoundManager : EL_Singleton<SoundManager>
{
	/// <summary>
	/// Each slot records one of these kinds, and only Stop calls that name the same kind act on it;
	/// NUM marks a cleared slot that belongs to no kind.
	/// </summary>
	public enum SOUND_KIND
	{
		SE			,
		BGM			,
		ENV			,
		NUM			,
	}

	/// <summary>
	/// Sets both the number of pooled slots and the capacity of each preset table, so Initialize
	/// keeps at most 32 Inspector presets of each kind and Load can add clips only until 32 entries
	/// exist.
	/// </summary>
	private const	int			BufferSize = 32;

	public	SoundSetting[]	g_BGMPreSet = null;
	public	SoundSetting[]	g_SEPreSet  = null;
	public	SoundSetting[]	g_ENVPreSet  = null;

	public	UnityEngine.GameObject	g_BGMSource = null;
	public	UnityEngine.GameObject	g_SESource = null;
	public	UnityEngine.GameObject	g_EnvSource = null;

	private	static	SoundSetting[]	m_BGMPreSet = null;
	private	static	SoundSetting[]	m_SEPreSet  = null;
	private	static	SoundSetting[]	m_ENVPreSet  = null;

	private	static	UnityEngine.GameObject	m_BGMSource = null;
	private	static	UnityEngine.GameObject	m_SESource = null;
	private	static	UnityEngine.GameObject	m_EnvSource = null;

	/// <summary>
	/// Elements stay null until Initialize fills every index, and from then on slots are reused,
	/// never replaced: a slot is free whenever its state is READY.
	/// </summary>
	public	static	SoundObject[] m_Object = new SoundObject[BufferSize];

	/// <summary>
	/// Remembered even when the kind is disabled, so PauseAll can restart the last requested BGM or
	/// ENV, and StopBGM or StopENV can fall back to it when called with an empty name.
	/// </summary>
	private	static	string		m_LastBGMName = string.Empty;
	private	static	string		m_LastENVName = string.Empty;

	public static UnityEngine.GameObject GetBGMSource()
	{
		return m_BGMSource;
	}

	public static UnityEngine.GameObject GetSESource()
	{
		return m_SESource;
	}

	public static UnityEngine.GameObject GetEnvSource()
	{
		return m_EnvSource;
	}

	// 初期化
	protected override void Initialize()
	{
		// Each preset table is rebuilt with new SoundSetting objects, so Load and Release edit
		// these copies and never the Inspector arrays. Example: 5 BGM presets fill indexes 0 to 4
		// and leave 27 null entries for LoadBGM. A kind with no Inspector presets keeps its table
		// null.
		int	i;

		for (i = 0; i < m_Object.Length; i++) {
			m_Object[i] = new SoundObject();
		}
		m_BGMSource = g_BGMSource;
		m_SESource = g_SESource;
		m_EnvSource = g_EnvSource;
		if (g_BGMPreSet.Length > 0) {
			m_BGMPreSet = new SoundSetting[BufferSize];
			for (i = 0; i < m_BGMPreSet.Length && i < g_BGMPreSet.Length; i++) {
				m_BGMPreSet[i] = new SoundSetting();
				m_BGMPreSet[i].Sound  = g_BGMPreSet[i].Sound;
				m_BGMPreSet[i].Volume = g_BGMPreSet[i].Volume;
			}
		}
		if (g_SEPreSet.Length > 0) {
			m_SEPreSet = new SoundSetting[BufferSize];
			for (i = 0; i < m_SEPreSet.Length && i < g_SEPreSet.Length; i++) {
				m_SEPreSet[i] = new SoundSetting();
				m_SEPreSet[i].Sound  = g_SEPreSet[i].Sound;
				m_SEPreSet[i].Volume = g_SEPreSet[i].Volume;
			}
		}
		if (g_ENVPreSet.Length > 0) {
			m_ENVPreSet = new SoundSetting[BufferSize];
			for (i = 0; i < m_ENVPreSet.Length && i < g_ENVPreSet.Length; i++) {
				m_ENVPreSet[i] = new SoundSetting();
				m_ENVPreSet[i].Sound  = g_ENVPreSet[i].Sound;
				m_ENVPreSet[i].Volume = g_ENVPreSet[i].Volume;
			}
		}

	}

	/// <summary>
	/// Reads the native resume flag every frame: 0 unpauses the AudioListener at full volume, and
	/// any other value pauses and mutes it. After that every slot advances its own fade or play
	/// timer.
	/// </summary>
	void Update()
	{
		// ポーズ時サウンド停止
 		if ( Native.getSoundResume() == 0 ) {
			UnityEngine.AudioListener.pause = false;
			UnityEngine.AudioListener.volume = 1.0f;
		}
		else {
			UnityEngine.AudioListener.pause = true;
			UnityEngine.AudioListener.volume = 0.0f;
		}

		for (int i = 0; i < m_Object.Length; i++) {
			m_Object[i].Update();
		}
	}

	/// <summary>
	/// Returns the first slot in READY state, or null when all 32 are busy, which makes every Play
	/// call fail.
	/// </summary>
	private static SoundObject	GetWork()
	{
		SoundObject	work = null;

		for (int i = 0; i < m_Object.Length; i++) {
			if (m_Object[i].IsReady()) {
				return m_Object[i];
			}
		}
		return work;
	}

	/// <summary>
	/// Looks for an exact match of the clip's asset name, skipping empty entries and released
	/// clips, and returns the table index or -1. GetSE and GetENV do the same search on their own
	/// tables.
	/// </summary>
	private static int	GetBGM(string str)
	{
		for (int i = 0; i < m_BGMPreSet.Length; i++) {
			if (m_BGMPreSet[i] == null) {
				continue;
			}
			if (m_BGMPreSet[i].Sound == null) {
				continue;
			}
			if (m_BGMPreSet[i].Sound.name == str) {
				return i;
			}
		}
		return -1;
	}

	private static int	GetSE(string str)
	{
		for (int i = 0; i < m_SEPreSet.Length; i++) {
			if (m_SEPreSet[i] == null) {
				continue;
			}
			if (m_SEPreSet[i].Sound == null) {
				continue;
			}
			if (m_SEPreSet[i].Sound.name == str) {
				return i;
			}
		}
		return -1;
	}

	private static int	GetENV(string str)
	{
		for (int i = 0; i < m_ENVPreSet.Length; i++) {
			if (m_ENVPreSet[i] == null) {
				continue;
			}
			if (m_ENVPreSet[i].Sound == null) {
				continue;
			}
			if (m_ENVPreSet[i].Sound.name == str) {
				return i;
			}
		}
		return -1;
	}

	/// <summary>
	/// The checks run in a fixed order: first the BGM enable setting, then a clip of that name
	/// already playing (so a running track is never restarted), then a free slot, then a loaded
	/// clip. The slot is cloned from the BGM source object and loops the track, fading in over
	/// fadeTime.
	/// </summary>
	public static bool PlayBGM(string str, float fadeTime = 1.0f)
	{
		int				handle = -1;
		UnityEngine.AudioClip	clip = null;
		SoundObject				work = null;
		float					volume = 1.0f;
		bool					flg = false;

		flg = Data.GetBgmEnable();

		if (Property.debugLog) UnityEngine.Debug.Log("BGMEnable " + flg);

		m_LastBGMName = str;
		if (!flg) {
			return false;
		}
		if (CheckPlay(str)) {
			return false;
		}
		work = GetWork();
		if (work == null) {
			return false;
		}
		handle = GetBGM(str);
		if (handle == -1) {
			return false;
		}

		clip   = m_BGMPreSet[handle].Sound;
		volume = m_BGMPreSet[handle].Volume;
		if (clip == null) {
			return false;
		}
		if (!work.Init(m_BGMSource)) {
			return false;
		}
		if (!work.Play(SOUND_KIND.BGM, clip, fadeTime, volume, true)) {
			return false;
		}

		return true;
	}

	/// <summary>
	/// Crossfades into the named track on the first active BGM slot. A cleared slot has kind NUM,
	/// so only slots that are in use can match. When no BGM slot is active the call falls back to
	/// PlayBGM and returns true whatever that call returns.
	/// </summary>
	public static bool FadeBGM(string str, float fadeTime = 1.0f)
	{
		bool					ret = false;
		int						handle = -1;
		UnityEngine.AudioClip	clip = null;
		float					volume = 1.0f;
		bool					flg = false;

		flg = Data.GetBgmEnable();

		m_LastBGMName = str;
		if (!flg) {
			return false;
		}
		if (CheckPlay(str)) {
			return false;
		}

		// 同じものをＢＧＭから探す
		handle = GetBGM(str);
		if (handle == -1) {
			return false;
		}
		clip = m_BGMPreSet[handle].Sound;
		volume = m_BGMPreSet[handle].Volume;
		if (clip == null) {
			return false;
		}

		// フェードインが可能なＢＧＭを探す
		for (int i = 0; i < m_Object.Length; i++) {
			if (m_Object[i].IsSounKind(SOUND_KIND.BGM)) {
				ret = true;
				handle = i;
				break;
			}
		}
		if (!ret) {
			PlayBGM(str, fadeTime);
			return true;
		}

		return m_Object[handle].Fade2BGM(clip, fadeTime, volume);
	}

	/// <summary>
	/// An empty name stops the last requested BGM and clears that name, so a later PauseAll(false)
	/// does not bring it back.
	/// </summary>
	public static bool StopBGM(string str = "", float fadeTime = 1.0f)
	{
		bool					ret = false;
		int						handle = -1;
		UnityEngine.AudioClip	clip = null;

		if (str == string.Empty) {
			str = m_LastBGMName;
			m_LastBGMName = string.Empty;
		}
	
		if (!CheckPlay(str)) {
			return false;
		}

		// 同じものをＢＧＭから探す
		handle = GetBGM(str);
		if (handle == -1) {
			return false;
		}
		clip = m_BGMPreSet[handle].Sound;
		if (clip == null) {
			return false;
		}

		// 同じものを探す
		for (int i = 0; i < m_Object.Length; i++) {
			if (m_Object[i].IsSounKind(SOUND_KIND.BGM) && m_Object[i].IsSoundName(str)) {
				ret = true;
				handle = i;
				break;
			}
		}
		if (!ret) {
			return false;
		}

		return m_Object[handle].Stop(SOUND_KIND.BGM, fadeTime);
	}

	/// <summary>
	/// Unlike StopBGM, an empty name here reads the last BGM name without clearing it, so the track
	/// can still be resumed afterwards.
	/// </summary>
	public static bool PauseBGM(string str = "", bool pause = false)
	{
		bool					ret = false;
		bool					flg = false;
		int						handle = -1;
		UnityEngine.AudioClip	clip = null;

		flg = Data.GetBgmEnable();
		if (!flg) {
			return false;
		}

		if (str == string.Empty) {
			str = m_LastBGMName;
		}

		if (!CheckPlay(str)) {
			return false;
		}

		handle = GetBGM(str);
		if (handle == -1) {
			return false;
		}

		clip = m_BGMPreSet[handle].Sound;
		if (clip == null) {
			return false;
		}

		for (int i = 0; i < m_Object.Length; i++) {
			if (m_Object[i].IsSounKind(SOUND_KIND.BGM) && m_Object[i].IsSoundName(str)) {
				ret = true;
				handle = i;
				break;
			}
		}
		if (!ret) {
			return false;
		}

		m_Object[handle].Pause(pause);
		return true;
	}

	/// <summary>
	/// Works like FadeBGM but uses the ENV enable setting, table and source object.
	/// </summary>
	public static bool FadeENV(string str, float fadeTime = 1.0f)
	{
		bool					ret = false;
		int						handle = -1;
		UnityEngine.AudioClip	clip = null;
		bool					flg = false;
		float					volume = 1.0f;

		flg = Data.GetEnvEnable();

		m_LastENVName = str;
		if (!flg) {
			return false;
		}
		if (CheckPlay(str)) {
			return false;
		}
		handle = GetENV(str);
		if (handle == -1) {
			return false;
		}
		clip = m_ENVPreSet[handle].Sound;
		volume = m_ENVPreSet[handle].Volume;
		if (clip == null) {
			return false;
		}

		// フェードインが可能なＥＮＶを探す
		for (int i = 0; i < m_Object.Length; i++) {
			if (m_Object[i].IsSounKind(SOUND_KIND.ENV)) {
				ret = true;
				handle = i;
				break;
			}
		}
		if (!ret) {
			PlayENV(str, fadeTime);
			return true;
		}

		return m_Object[handle].Fade2ENV(clip, fadeTime, volume);
	}

	/// <summary>
	/// Defaults to no fade, so the ambience starts at full preset volume; it loops just like BGM.
	/// </summary>
	public static bool PlayENV(string str, float fadeTime = 0.0f)
	{
		int						handle = -1;
		UnityEngine.AudioClip	clip = null;
		SoundObject				work = null;
		float					volume = 1.0f;
		bool					flg = false;

		flg = Data.GetEnvEnable();

		m_LastENVName = str;
		if (!flg) {
			return false;
		}
		if (CheckPlay(str)) {
			return false;
		}
		work = GetWork();
		if (work == null) {
			return false;
		}
		handle = GetENV(str);
		if (handle == -1) {
			return false;
		}

		clip   = m_ENVPreSet[handle].Sound;
		volume = m_ENVPreSet[handle].Volume;
		if (clip == null) {
			return false;
		}
		if (!work.Init(m_EnvSource)) {
			return false;
		}
		if (!work.Play(SOUND_KIND.ENV, clip, fadeTime, volume, true)) {
			return false;
		}

		return true;
	}

	/// <summary>
	/// The name match covers every slot, but Stop acts only on slots of kind ENV, so an SE or BGM
	/// clip with the same name keeps playing.
	/// </summary>
	public static void StopENV(string str = "", float fadeTime = 0.0f)
	{
		SoundObject				work = null;

		if (str == string.Empty) {
			str = m_LastENVName;
			m_LastENVName = string.Empty;
		}
		
		for (int i = 0; i < m_Object.Length; i++) {
			work = m_Object[i];
			if (work == null) {
				continue;
			}
			if (work.IsSoundName(str)) {
				work.Stop(SOUND_KIND.ENV, fadeTime);
			}
		}
	}

	public static void PauseENV(string str = "", bool pause = false)
	{
		bool					flg = false;
		SoundObject				work = null;

		flg = Data.GetEnvEnable();
		if (!flg) {
			return;
		}

		if (str == string.Empty) {
			str = m_LastENVName;
		}

		for (int i = 0; i < m_Object.Length; i++) {
			work = m_Object[i];
			if (work == null) {
				continue;
			}
			if (work.IsSoundName(str)) {
				work.Pause(pause);
			}
		}
	}

	/// <summary>
	/// Returns the instance ID of the slot's cloned GameObject as a handle, or 0 on any failure. A
	/// negative volume means the preset volume is used. A non-looping request is dropped when a
	/// clip of the same name started less than 0.1 seconds ago, for example 0.05 s earlier, which
	/// prevents stacked duplicates within a frame or two.
	/// </summary>
	public	static	int	PlaySE(string str, float volume = -1.0f, float fadeTime = 0.0f, bool loop = false)
	{
		int						handle = -1;
		UnityEngine.AudioClip	clip = null;
		SoundObject				work = null;
		float					time = 0.0f;
		bool					flg = false;

		flg = Data.GetSEEnable();
		if (!flg) {
			return 0;
		}
		work = GetWork();
		if (work == null) {
			return 0;
		}
		handle = GetSE(str);
		if (handle == -1) {
			return 0;
		}
		if (CheckPlay(str, ref time) && !loop && time < 0.1f) {
			return 0;
		}

		clip = m_SEPreSet[handle].Sound;
		if (volume < 0.0f) {
			volume = m_SEPreSet[handle].Volume;
		}

		if (clip == null) {
			return 0;
		}
		if (!work.Init(m_SESource)) {
			return 0;
		}

		if (!work.Play(SOUND_KIND.SE, clip, fadeTime, volume, loop)) {
			return 0;
		}
		return work.GetHandle();
	}

	/// <summary>
	/// Handles come from GetHandle, so only a value returned by PlaySE finds a slot; the first
	/// match is stopped and the search ends there.
	/// </summary>
	public static bool	StopSE(int handle, float fade = 0.0f)
	{
		SoundObject	work = null;

		for (int i = 0; i < m_Object.Length; i++) {
			work = m_Object[i];
			if (work == null) {
				continue;
			}
			if (work.GetHandle() == handle) {
				work.Stop(SOUND_KIND.SE, fade);
				return true;
			}
		}
		return false;
	}
	
	public static bool SetVolume(int handle, float volume)
	{
		SoundObject	work = null;

		for (int i = 0; i < m_Object.Length; i++) {
			work = m_Object[i];
			if (work == null) {
				continue;
			}
			if (work.GetHandle() == handle) {
				work.SetVolume(volume);
				return true;
			}
		}
		return false;
	}

	public static bool SetPitch(int handle, float pitch)
	{
		SoundObject	work = null;

		for (int i = 0; i < m_Object.Length; i++) {
			work = m_Object[i];
			if (work == null) {
				continue;
			}
			if (work.GetHandle() == handle) {
				work.SetPitch(pitch);
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Changes the pitch on every active slot playing this clip name, whatever its kind, and
	/// reports whether at least one slot matched.
	/// </summary>
	public static bool SetPitch(string str, float pitch)
	{
		SoundObject	work = null;
		bool		ret = false;

		for (int i = 0; i < m_Object.Length; i++) {
			work = m_Object[i];
			if (work == null) {
				continue;
			}
			if (work.IsSoundName(str)) {
				work.SetPitch(pitch);
				ret = true;
			}
		}
		return ret;
	}

	public static bool PauseSE(int handle, bool pause)
	{
		SoundObject	work = null;

		for (int i = 0; i < m_Object.Length; i++) {
			work = m_Object[i];
			if (work == null) {
				continue;
			}
			if (work.GetHandle() == handle) {
				work.Pause(pause);
				return true;
			}
		}
		return false;
	}

	public static void StopSE(string str, float fade = 0.0f)
	{
		SoundObject	work = null;

		for (int i = 0; i < m_Object.Length; i++) {
			work = m_Object[i];
			if (work == null) {
				continue;
			}
			if (work.IsSoundName(str)) {
				work.Stop(SOUND_KIND.SE, fade);
			}
		}
	}

	/// <summary>
	/// True stops the last BGM and ENV at once while keeping their names; false restarts them
	/// without a fade. BGM goes through FadeBGM, which falls back to PlayBGM when no BGM slot is
	/// active.
	/// </summary>
	public static void	PauseAll(bool flg)
	{
		if (!flg) {
			if (m_LastBGMName != string.Empty) {
				FadeBGM(m_LastBGMName, 0.0f);
			}
			if (m_LastENVName != string.Empty) {
				PlayENV(m_LastENVName, 0.0f);
			}
		}
		else {
			if (m_LastBGMName != string.Empty) {
				StopBGM(m_LastBGMName, 0.0f);
			}
			if (m_LastENVName != string.Empty) {
				StopENV(m_LastENVName, 0.0f);
			}
		}
	}

	/// <summary>
	/// Releases every slot at once and forgets both last names, so a later PauseAll(false) restarts
	/// nothing.
	/// </summary>
	public static void	StopAll()
	{
		m_LastENVName = string.Empty;
		m_LastBGMName = string.Empty;

		for (int i = 0; i < m_Object.Length; i++) {
			m_Object[i].Release();
		}
	}

	public static void Stop(SOUND_KIND kind, float fadeTime)
	{
		for (int i = 0; i < m_Object.Length; i++) {
			m_Object[i].Stop(kind, fadeTime);
		}
	}
	
	public static bool CheckPlay(string str)
	{
		float		time = 0.0f;

		for (int i = 0; i < m_Object.Length; i++) {
			if (m_Object[i].IsPlayCheck(str, ref time)) {
				return true;
			}
		}
		return false;
	}
	/// <summary>
	/// Reports the smallest play time among matching slots. Only one-shot SE advance that timer,
	/// and every other match reports 0. Example: matches at 0.4 and 0.05 give time 0.05. A match at
	/// 1000 seconds or more is ignored because of the starting value of last.
	/// </summary>
	public static bool CheckPlay(string str, ref float time)
	{
		float	tmp = 0.0f;
		float	last = 1000.0f;
		bool	ret = false;

		for (int i = 0; i < m_Object.Length; i++) {
			if (m_Object[i].IsPlayCheck(str, ref tmp)) {
				if (tmp < last) {
					last = tmp;
					time = last;
					ret  = true;
				}
			}
		}
		return ret;
	}

	public static bool LoadBGM(string str)
	{
		return Load("BGM/" + str, ref m_BGMPreSet);
	}
	public static bool LoadSE(string str)
	{
		return Load("SE/" + str, ref m_SEPreSet);
	}
	public static bool	LoadENV(string str)
	{
		return Load("ENV/" + str, ref m_ENVPreSet);
	}

	/// <summary>
	/// Clips load from Resources under "Sound/" followed by the kind folder. A clip already in the
	/// table counts as success without loading again. A new clip goes into the first null entry
	/// with the default volume of 1.0; when no entry is null, the clip is unloaded again and false
	/// is returned.
	/// </summary>
	private static bool Load(string str, ref SoundSetting[] buff)
	{
		UnityEngine.AudioClip	clip = null;
		bool					flg = false;

		if (buff != null) {
			for (int i = 0; i < buff.Length; i++) {
				if (buff[i] == null) {
					continue;
				}
				if (buff[i].Sound == null) {
					continue;
				}
				// A clip's name is its file name without the kind folder, such as "name" for
				// "BGM/name", the bare name that PlayBGM and the other lookups use.
				if (buff[i].Sound.name == System.IO.Path.GetFileName(str)) {
					return true;
				}
			}
		}

		clip = UnityEngine.Resources.Load( "Sound/" + str, typeof(UnityEngine.AudioClip) ) as UnityEngine.AudioClip;
		if (clip == null) {
			return false;
		}

		for (int i = 0; i < buff.Length; i++) {
			if (buff[i] == null) {
				flg = true;
				buff[i] = new SoundSetting();
				buff[i].Sound = clip;
				break;
			}
		}
		if (!flg) {
			// バッファがいっぱいだったら解放
			UnityEngine.Resources.UnloadAsset(clip);
			clip = null;
			return false;
		}

		clip = null;
		return true;
	}

	/// <summary>
	/// The track is stopped first so no slot keeps playing a clip whose table entry is being
	/// cleared.
	/// </summary>
	public static bool ReleaseBGM(string str)
	{
		StopBGM(str, 0.0f);

		return Release("BGM/" + str, ref m_BGMPreSet);
	}
	public static bool ReleaseSE(string str)
	{
		StopSE(str);

		return Release("SE/" + str, ref m_SEPreSet);
	}
	public static bool ReleaseENV(string str)
	{
		StopENV(str);

		return Release("ENV/" + str, ref m_ENVPreSet);
	}

	/// <summary>
	/// Clears only the entry's clip and leaves the SoundSetting object in place, so Load, which
	/// fills only null entries, does not reuse that slot.
	/// </summary>
	private static bool Release(string str, ref SoundSetting[] buff)
	{
		if (buff != null) {
			for (int i = 0; i < buff.Length; i++) {
				if (buff[i] == null) {
					continue;
				}
				if (buff[i].Sound == null) {
					continue;
				}
				if (buff[i].Sound.name == System.IO.Path.GetFileName(str)) {
					buff[i].Sound = null;
					return true;
				}
			}
		}
		return false;
	}
}

/// <summary>
/// Plays one clip on a clone of a source GameObject and runs it through a state machine that Update
/// advances once per frame: READY, then PLAY or FADE_IN, then FADE_OUT or FADE2_OUT, and back to
/// READY through Release.
/// </summary>
public class SoundObject
{
	// サウンドの状態
	public enum	STATE
	{
		READY		,
		FADE_IN		,
		PLAY		,
		FADE_OUT	,
		PAUSE		,
		FADE2_OUT	,
		NUM			,
	}

	private	SoundManager.SOUND_KIND		m_SoundKind = SoundManager.SOUND_KIND.NUM;
	private	UnityEngine.GameObject		m_Object = null;
	private	UnityEngine.AudioSource		m_AudioSource = null;

	private	STATE			m_State = STATE.READY;
	/// <summary>
	/// Holds the state to return to when a pause ends; it is set only if the source was actually
	/// playing at the moment of pausing.
	/// </summary>
	private	STATE			m_PrevState = STATE.READY;
	private	float			m_Volume = 0.0f;
	private	float			m_VolumeMax = 0.0f;
	private	float			m_Pitch = 1.0f;
	private	float			m_FadeTimeMax = 0.0f;
	private	float			m_FadeTime = 0.0f;
	/// <summary>
	/// Marks a non-looping SE started with PlayOneShot. Its end is found by comparing m_PlayTime
	/// with the clip length instead of reading isPlaying.
	/// </summary>
	private	bool			m_OneShotFlag = false;
	private float			m_PlayTime = 0.0f;
	private float			m_TimeLength = 0.0f;
	/// <summary>
	/// Holds the clip that replaces the current one when a FADE2_OUT fade reaches zero, together
	/// with its target volume.
	/// </summary>
	private	UnityEngine.AudioClip	m_Fade2Clip = null;
	private	float			m_Fade2Volume = 0.0f;

	// 初期化
	public SoundObject()
	{
		Clear();
	}

	//クリア
	public void Clear()
	{
		m_SoundKind		= SoundManager.SOUND_KIND.NUM;
		m_Object		= null;
		m_AudioSource	= null;

		m_State			= STATE.READY;
		m_PrevState		= STATE.READY;
		m_Volume		= 0.0f;
		m_VolumeMax		= 0.0f;
		m_Pitch			= 1.0f;
		m_FadeTime		= 0.0f;
		m_FadeTimeMax	= 0.0f;
		m_OneShotFlag   = false;
		m_PlayTime      = 0.0f;
		m_TimeLength    = 0.0f;
		m_Fade2Clip		= null;
		m_Fade2Volume	= 0.0f;
	}

	/// <summary>
	/// Works only on a READY slot. It clones the given source object and takes its AudioSource. A
	/// false result leaves the slot READY, and callers then give up before Play.
	/// </summary>
	public bool	Init(UnityEngine.GameObject obj)
	{
		if (m_State != STATE.READY) {
			return false;
		}

		if (obj == null) {
			return false;
		}
		m_Object = UnityEngine.Object.Instantiate(obj) as UnityEngine.GameObject;
		if (m_Object == null) {
			return false;
		}
		m_AudioSource = m_Object.GetComponent<UnityEngine.AudioSource>();
		if (m_AudioSource == null) {
			return false;
		}

		return true;
	}

	/// <summary>
	/// Stops the audio, destroys the clone and clears every field, which returns the slot to READY
	/// so GetWork can hand it out again.
	/// </summary>
	public void Release()
	{
		if (m_AudioSource != null) {
			m_AudioSource.Stop();
			m_AudioSource = null;
		}
		if (m_Object != null) {
			UnityEngine.Object.Destroy(m_Object);
			m_Object = null;
		}
		Clear();
	}

	/// <summary>
	/// A cleared slot returns 0, the same value PlaySE uses for failure.
	/// </summary>
	public int	GetHandle()
	{
		if (m_Object == null) {
			return 0;
		}
		return m_Object.GetInstanceID();
	}

	/// <summary>
	/// Update has no case for PAUSE, so while paused the fade and one-shot timers stop as well.
	/// Resuming does nothing unless the state is PAUSE and the source is not playing.
	/// </summary>
	public void	Pause(bool flg)
	{
		if (flg) {
			if (IsReady()) {
				return;
			}
			if (m_AudioSource.isPlaying) {
				m_PrevState = m_State;
				m_AudioSource.Pause();
			}
			SetState(STATE.PAUSE);
		}
		else {
			if (m_State != STATE.PAUSE) {
				return;
			}
			if (!m_AudioSource.isPlaying) {
				m_AudioSource.Play();
				SetState(m_PrevState);
				m_PrevState = STATE.READY;
			}
		}
	}

	public bool	IsReady()
	{
		if (m_State == STATE.READY) {
			return true;
		}
		return false;
	}

	public bool	IsSounKind(SoundManager.SOUND_KIND kind)
	{
		if (m_SoundKind == kind) {
			return true;
		}
		return false;
	}

	public bool	IsSoundName(string str)
	{
		if (IsReady()) {
			return false;
		}
		if (m_AudioSource.clip.name != str) {
			return false;
		}
		return true;
	}

	/// <summary>
	/// Also matches the pending clip of a crossfade, so a track that is still waiting to fade in
	/// already counts as playing.
	/// </summary>
	public bool	IsPlayCheck(string str, ref float time)
	{
		if (IsReady()) {
			return false;
		}
		if (m_AudioSource.clip.name == str) {
			time = GetPlayTime();
			return true;
		}
		if (m_Fade2Clip != null) {
			if (m_Fade2Clip.name == str) {
				time = GetPlayTime();
				return true;
			}
		}

		return false;
	}
	
	public float GetPlayTime()
	{
		return m_PlayTime;
	}
	
	/// <summary>
	/// Volume starts at the target, or at 0 when fadeTime is above zero, in which case FADE_IN
	/// raises it to m_VolumeMax. A non-looping SE is started with PlayOneShot and timed from zero
	/// against clip.length.
	/// </summary>
	public bool	Play(SoundManager.SOUND_KIND kind, UnityEngine.AudioClip clip, float fadeTime, float volume, bool loop)
	{
		m_SoundKind = kind;

		m_FadeTime		= fadeTime;
		m_FadeTimeMax	= m_FadeTime;

		m_VolumeMax = volume;
		m_Volume	= m_VolumeMax;

		m_AudioSource.clip   = clip;
		m_AudioSource.volume = m_Volume;
		m_AudioSource.pitch  = m_Pitch;
		m_AudioSource.loop   = loop;
		SetState(STATE.PLAY);

		if (m_FadeTime > 0.0f) {
			m_AudioSource.volume = 0.0f;
			SetState(STATE.FADE_IN);
		}
		if (kind == SoundManager.SOUND_KIND.SE && loop == false) {
			m_OneShotFlag = true;
			m_PlayTime = 0.0f;
			m_TimeLength = clip.length;
			m_AudioSource.PlayOneShot(clip, m_Volume);
		}
		else {
			m_AudioSource.Play();
		}
		return true;
	}
 
	/// <summary>
	/// Does nothing on a free slot or on a slot of another kind. A fadeTime of zero or less
	/// releases the slot at once; otherwise the volume fades from its current level to zero.
	/// </summary>
	public bool	Stop(SoundManager.SOUND_KIND kind, float fadeTime)
	{
		if (IsReady()) {
			return false;
		}
		if (!IsSounKind(kind)) {
			return false;
		}
		if (fadeTime <= 0.0f) {
			Release();
			return true;
		}

		m_FadeTime		= fadeTime;
		m_FadeTimeMax	= m_FadeTime;

		m_VolumeMax = m_Volume;

		SetState(STATE.FADE_OUT);
		return true;
	}

	public bool	SetVolume(float volume)
	{
		if (IsReady()) {
			return false;
		}

		m_VolumeMax = volume;
		m_Volume	= volume;
		m_AudioSource.volume = m_Volume;
		return true;
	}

	public bool	SetPitch(float pitch)
	{
		if (IsReady()) {
			return false;
		}
		// Clamps to the range -3 to 3, so for example 5 becomes 3; the warning prints the already
		// clamped value.
		if (pitch > 3.0f) {
			pitch = 3.0f;
			if (Property.debugLog) UnityEngine.Debug.LogWarning("SetPitch pitch Error!!!" + pitch);
		}
		if (pitch < -3.0f) {
			pitch = -3.0f;
			if (Property.debugLog) UnityEngine.Debug.LogWarning("SetPitch pitch Error!!!" + pitch);
		}
		m_Pitch	= pitch;
		m_AudioSource.pitch = m_Pitch;
		return true;
	}
	/// <summary>
	/// Fades the current clip out over fadeTime and then, in ExecFade2Out, plays the new one with a
	/// fade-in of the same length, so a 1-second call takes 2 seconds in total. A fadeTime of zero
	/// or less swaps to the new clip at once on a fresh clone.
	/// </summary>
	public bool	Fade2BGM(UnityEngine.AudioClip clip, float fadeTime, float volume)
	{
		if (fadeTime <= 0.0f) {
			// フェードアウト時間がないので即座に交代
			Release();
			Init(SoundManager.GetBGMSource());
			Play(SoundManager.SOUND_KIND.BGM, clip, fadeTime, volume, true);
			return true;
		}
		if (!IsReady() && !IsSounKind(SoundManager.SOUND_KIND.BGM)) {
   			// フェードアウト時に別のサウンドをフェードインに入れるとエラーになる
			Release();
			Init(SoundManager.GetBGMSource());
        	Play(SoundManager.SOUND_KIND.BGM, clip, fadeTime, volume, true);
			return true;
		}
		m_FadeTime		= fadeTime;
		m_FadeTimeMax	= m_FadeTime;

		// The old clip fades out from its current volume; the new one fades in to its own.
		m_VolumeMax = m_Volume;
		m_Fade2Volume = volume;

		m_Fade2Clip = clip;
		SetState(STATE.FADE2_OUT);
		return true;
	}
	public bool	Fade2ENV(UnityEngine.AudioClip clip, float fadeTime, float volume)
	{
		if (fadeTime <= 0.0f) {
			// フェードアウト時間がないので即座に交代
			Release();
			Init(SoundManager.GetEnvSource());
			Play(SoundManager.SOUND_KIND.ENV, clip, fadeTime, volume, true);
			return true;
		}
		if (!IsReady() && !IsSounKind(SoundManager.SOUND_KIND.ENV)) {
   			// フェードアウト時に別のサウンドをフェードインに入れるとエラーになる
			Release();
			Init(SoundManager.GetEnvSource());
        	Play(SoundManager.SOUND_KIND.ENV, clip, fadeTime, volume, true);
			return true;
		}
		// During a crossfade that is already running, only the pending clip is replaced; the fade
		// timer and the target volume stay as they were.
		if (m_State == STATE.FADE2_OUT) {
			m_Fade2Clip = clip;
			return true;
		}
		m_FadeTime		= fadeTime;
		m_FadeTimeMax	= m_FadeTime;

		// The old clip fades out from its current volume; the new one fades in to its own.
		m_VolumeMax = m_Volume;
		m_Fade2Volume = volume;

		m_Fade2Clip = clip;
		SetState(STATE.FADE2_OUT);
		return true;
	}

	public void	Update()
	{
		switch (m_State) 
		{
		case STATE.FADE_IN:
			ExecFadeIn();
			break;
		case STATE.PLAY:
			ExecPlay();
			break;
		case STATE.FADE_OUT:
			ExecFadeOut();
			break;
		case STATE.FADE2_OUT:
			ExecFade2Out();
			break;
		}
	}

	/// <summary>
	/// Releases the slot when a one-shot's timer reaches the clip length or a non-looping source
	/// has stopped playing, and returns true so the caller skips its own work on the cleared slot.
	/// </summary>
	private bool CheckSound()
	{
		if (m_OneShotFlag) {
			if (m_PlayTime >= m_TimeLength) {
				Release();
				return true;
			}
		} else {
			if (m_AudioSource.loop == false) {
				if (m_AudioSource.isPlaying == false) {
					Release();
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// The volume rises linearly with elapsed time. Example: a 2-second fade with 1.5 s left gives
	/// (2 - 1.5) / 2 = 0.25 of m_VolumeMax.
	/// </summary>
	private void	ExecFadeIn()
	{
		float	tmp = 0.0f;

		if (CheckSound()) {
			return;
		}

		m_FadeTime -= UnityEngine.Time.deltaTime;
		if (m_FadeTime < 0.0f) {
			m_FadeTime = 0.0f;
		}
		tmp = (m_FadeTimeMax - m_FadeTime) / (m_FadeTimeMax);
		m_Volume = m_VolumeMax * tmp;
		m_AudioSource.volume = m_Volume;
		if (m_FadeTime <= 0.0f) {
			SetState(STATE.PLAY);
		}
	}

	/// <summary>
	/// Only one-shots keep a timer; it stops at the clip length so CheckSound can see the end.
	/// </summary>
	private void	ExecPlay()
	{
		if (m_OneShotFlag)
		{
			m_PlayTime += UnityEngine.Time.deltaTime;
			if (m_PlayTime >= m_TimeLength)
			{
				m_PlayTime = m_TimeLength;
			}
		}

		if (CheckSound()) {
			return;
		}
	}

	/// <summary>
	/// The volume falls linearly from the level it had when Stop was called. Example: a 1-second
	/// fade with 0.25 s left gives 0.25 of that level, and the slot is released when the fade
	/// reaches zero.
	/// </summary>
	private void	ExecFadeOut()
	{
		float	tmp = 0.0f;

		if (CheckSound()) {
			return;
		}

		m_FadeTime -= UnityEngine.Time.deltaTime;
		if (m_FadeTime < 0.0f) {
			m_FadeTime = 0.0f;
		}
		tmp = m_FadeTime / (m_FadeTimeMax);
		m_Volume = m_VolumeMax * tmp;
		m_AudioSource.volume = m_Volume;
		if (m_FadeTime <= 0.0f) {
			Release();
		}
	}

	private void	ExecFade2Out()
	{
		float	tmp = 0.0f;

		if (CheckSound()) {
			return;
		}

		m_FadeTime -= UnityEngine.Time.deltaTime;
		if (m_FadeTime < 0.0f) {
			m_FadeTime = 0.0f;
		}
		tmp = m_FadeTime / (m_FadeTimeMax);
		m_Volume = m_VolumeMax * tmp;
		m_AudioSource.volume = m_Volume;
		if (m_FadeTime <= 0.0f) {
			// Play reuses m_FadeTimeMax as the fade-in time and sets FADE_IN, which starts the
			// second half of the crossfade.
			if (!Play(m_SoundKind, m_Fade2Clip, m_FadeTimeMax, m_Fade2Volume, true)) {
				Release();
			}
		}
	}

	private void	SetState(STATE state)
	{
		m_State = state;
	}
	public void	SetKind( )
	{
	}
}
