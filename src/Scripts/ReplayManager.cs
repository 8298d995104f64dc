// Records the player's car during an event (one key per frame from the countdown), keeps the last run as a
// replay, packs it for the leaderboard upload, plays a replay back in its event scene (ReplayCamera, replay
// controls, the usual scene scripts keep running) and drives a ghost car from another run beside the player.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ReplayManager : MonoBehaviour
{
    public enum ReplayState
    {
        Idle,
        Recording,
        Playback
    }

    // The car's state in one frame.
    public class ReplayKey
    {
        public float time;
        public Vector3 position;
        public Quaternion rotation;
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public float[] wheelSlip;
    }

    public class ReplayData
    {
        public Leaderboard board;
        public int carIndex;
        public int carLivery;
        public int carColor;
        public List<ReplayKey> keys = new List<ReplayKey>();
    }

    private const int REPLAY_FORMAT_VERSION = 1;

    private static ReplayManager instance;

    public ReplayState CurrentState { get; private set; }

    // The run being recorded, and the last kept run (or the replay loaded to be watched).
    private ReplayData recording;
    private ReplayData replayData;
    private float roundTime;

    private bool playing;
    private float playbackTime;
    private int playbackIndex;
    private ReplayCamera replayCamera;
    private ReplayControlsOverlay controlsOverlay;

    private ReplayData pendingGhostData;
    private Leaderboard pendingGhostBoard;
    private LeaderboardTypes.GhostCarFilterType pendingGhostFilter;
    private GameObject ghostCar;
    private ReplayData ghostData;
    private int ghostIndex;

    public static ReplayManager Instance()
    {
        if (!instance)
        {
            instance = FindObjectOfType<ReplayManager>();
            if (!instance)
            {
                instance = new GameObject("ReplayManager").AddComponent<ReplayManager>();
            }
            DontDestroyOnLoad(instance.gameObject);
        }
        return instance;
    }

    void OnEnable()
    {
        SceneManager.sceneLoaded += OnSceneLoaded;
    }

    void OnDisable()
    {
        SceneManager.sceneLoaded -= OnSceneLoaded;
    }

    // A scene loaded for a replay plays back: entered before the scene's Start, so the level picks the replay's car and skips stats.
    void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        if (GameStates.currentState == GameStates.CURRENT_STATE.REPLAY && replayData != null)
        {
            CurrentState = ReplayState.Playback;
            playing = false;
        }
    }

    void Update()
    {
        if (GameEntryPoint.levelManager == null)
        {
            return;
        }

        if (CurrentState == ReplayState.Recording)
        {
            UpdateRecording();
        }
        else if (CurrentState == ReplayState.Playback && playing)
        {
            UpdatePlayback();
        }
    }

    #region Recording and ghost

    public void StartRound()
    {
        recording = new ReplayData();
        recording.board = GameEntryPoint.levelManager.leaderboardEnum;
        recording.carIndex = PlayerManager.GetCarConstant();
        recording.carLivery = SaveGame.GetInt(PlayerPrefsConstants.SELECTED_LIVERY, 0);
        recording.carColor = SaveGame.GetInt(PlayerPrefsConstants.SELECTED_COLOR, 0);
        roundTime = 0f;
        CurrentState = ReplayState.Recording;

        ghostCar = null;
        ghostData = null;
        if (pendingGhostData != null && pendingGhostData.keys.Count > 1)
        {
            ghostData = pendingGhostData;
            ghostIndex = 0;
            ghostCar = GameEntryPoint.levelManager.playerManager.CreateCar(ghostData.carIndex, ghostData);
            ghostCar.transform.position = ghostData.keys[0].position;
            ghostCar.transform.rotation = ghostData.keys[0].rotation;
        }

        RecordKey();
    }

    private void UpdateRecording()
    {
        GameStates.CURRENT_STATE state = GameStates.currentState;
        if (state != GameStates.CURRENT_STATE.COUNTDOWN && state != GameStates.CURRENT_STATE.RUNNING)
        {
            return;
        }

        // The clock runs from the start signal, so a run, its replay and a ghost line up with or without a countdown.
        if (state == GameStates.CURRENT_STATE.RUNNING)
        {
            roundTime += Time.deltaTime;
        }

        RecordKey();

        if (ghostCar != null)
        {
            ghostIndex = FindKeyIndex(ghostData, ghostIndex, roundTime);
            ReplayKey key = ghostData.keys[ghostIndex];
            ghostCar.transform.position = key.position;
            ghostCar.transform.rotation = key.rotation;
        }
    }

    private void RecordKey()
    {
        GameObject car = GameEntryPoint.levelManager.playerManager.PlayerObject;
        Rigidbody body = car.GetComponent<Rigidbody>();
        Wheel[] wheels = car.GetComponent<Axles>().allWheels;

        ReplayKey key = new ReplayKey();
        key.time = roundTime;
        key.position = car.transform.position;
        key.rotation = car.transform.rotation;
        key.velocity = body.velocity;
        key.angularVelocity = body.angularVelocity;
        key.wheelSlip = new float[wheels.Length];
        for (int i = 0; i < wheels.Length; i++)
        {
            key.wheelSlip[i] = wheels[i].slipVelo;
        }
        recording.keys.Add(key);
    }

    // keep: the run becomes the last recording (replay and upload); otherwise it is dropped.
    public void NotifyEventEnded(bool keep)
    {
        if (CurrentState == ReplayState.Recording && keep)
        {
            replayData = recording;
        }
        if (CurrentState == ReplayState.Playback)
        {
            StopPlaybackControls();
        }
        recording = null;
        playing = false;
        ghostCar = null;
        ghostData = null;
        CurrentState = ReplayState.Idle;
    }

    public byte[] GetlastReplayDataCompressed()
    {
        ReplayData data = CurrentState == ReplayState.Recording ? recording : replayData;
        if (data == null)
        {
            return null;
        }
        return Compress(data);
    }

    public bool HasRecordingOrReplay()
    {
        return replayData != null;
    }

    public void ClearRecording()
    {
        replayData = null;
    }

    public bool HasGhostReplayData(Leaderboard board, LeaderboardTypes.GhostCarFilterType filter)
    {
        return pendingGhostData != null && pendingGhostBoard == board && pendingGhostFilter == filter;
    }

    public void SetPendingGhostData(ReplayData data, Leaderboard board, LeaderboardTypes.GhostCarFilterType filter)
    {
        pendingGhostData = data;
        pendingGhostBoard = board;
        pendingGhostFilter = filter;
    }

    public void ClearPendingGhostData()
    {
        pendingGhostData = null;
    }

    #endregion

    #region Playback

    public bool StartReplayFromReplayData(ReplayData data)
    {
        if (data == null || data.keys.Count < 2)
        {
            return false;
        }

        replayData = data;
        GameStates.SetState(GameStates.CURRENT_STATE.REPLAY);
        AutoFade.LoadLevel((int)SceneIndexes.TUTORIAL_TRACK_1 + (int)data.board, 0.01f, 1f, Color.white);
        return true;
    }

    public bool LoadReplayFromFile(string path)
    {
        byte[] buffer;
        try
        {
            buffer = File.ReadAllBytes(path);
        }
        catch (Exception e)
        {
            Debug.LogWarning("Couldn't read replay file " + path + ": " + e.Message);
            return false;
        }
        return StartReplayFromReplayData(GetReplayDataFromCompressedBuffer(buffer));
    }

    public void StartPlayback()
    {
        CurrentState = ReplayState.Playback;
        playing = true;
        playbackTime = 0f;
        playbackIndex = 0;

        GameObject car = GameEntryPoint.levelManager.playerManager.PlayerObject;
        car.GetComponent<Rigidbody>().isKinematic = true;
        ApplyKey(car, replayData.keys[0]);

        ControlSchemeManager.EnableReplayMap(true);

        CameraFollowIsometric follow = FindObjectOfType<CameraFollowIsometric>();
        replayCamera = follow.GetComponent<ReplayCamera>();
        if (replayCamera == null)
        {
            replayCamera = follow.gameObject.AddComponent<ReplayCamera>();
        }
        replayCamera.enabled = true;

        controlsOverlay = FindObjectOfType<ReplayControlsOverlay>();
        if (controlsOverlay != null)
        {
            controlsOverlay.Enable();
        }
    }

    private void UpdatePlayback()
    {
        playbackTime += Time.deltaTime;
        playbackIndex = FindKeyIndex(replayData, playbackIndex, playbackTime);
        ApplyKey(GameEntryPoint.levelManager.playerManager.PlayerObject, replayData.keys[playbackIndex]);

        if (playbackIndex == replayData.keys.Count - 1)
        {
            playing = false;
            GameEntryPoint.levelManager.GameOver();
        }
    }

    private void ApplyKey(GameObject car, ReplayKey key)
    {
        car.transform.position = key.position;
        car.transform.rotation = key.rotation;
        Rigidbody body = car.GetComponent<Rigidbody>();
        body.velocity = key.velocity;
        body.angularVelocity = key.angularVelocity;
        Wheel[] wheels = car.GetComponent<Axles>().allWheels;
        for (int i = 0; i < wheels.Length && i < key.wheelSlip.Length; i++)
        {
            wheels[i].slipVelo = key.wheelSlip[i];
        }
    }

    private void StopPlaybackControls()
    {
        ControlSchemeManager.EnableReplayMap(false);
        if (replayCamera != null)
        {
            replayCamera.enabled = false;
            replayCamera.GetComponent<CameraFollowIsometric>().enabled = true;
        }
        if (controlsOverlay != null)
        {
            controlsOverlay.Disable();
        }
    }

    // The last key at or before the given time, searching on from the previous one.
    private static int FindKeyIndex(ReplayData data, int index, float time)
    {
        while (index < data.keys.Count - 1 && data.keys[index + 1].time <= time)
        {
            index++;
        }
        return index;
    }

    public float CurrentReplayProgressPCT()
    {
        if (replayData == null || replayData.keys.Count == 0)
        {
            return 0f;
        }
        float duration = replayData.keys[replayData.keys.Count - 1].time;
        if (duration <= 0f)
        {
            return 0f;
        }
        return Mathf.Clamp01(playbackTime / duration);
    }

    public int CurrentReplayCarIndex()
    {
        return replayData.carIndex;
    }

    #endregion

    #region Compressed format

    // GZip of: version, board, car, livery, colour, wheel count, key count, then per key
    // time, position, rotation, velocity, angular velocity and each wheel's slip.
    private static byte[] Compress(ReplayData data)
    {
        int wheelCount = data.keys.Count > 0 ? data.keys[0].wheelSlip.Length : 0;

        MemoryStream raw = new MemoryStream();
        BinaryWriter writer = new BinaryWriter(raw);
        writer.Write(REPLAY_FORMAT_VERSION);
        writer.Write((int)data.board);
        writer.Write(data.carIndex);
        writer.Write(data.carLivery);
        writer.Write(data.carColor);
        writer.Write(wheelCount);
        writer.Write(data.keys.Count);
        foreach (ReplayKey key in data.keys)
        {
            writer.Write(key.time);
            WriteVector(writer, key.position);
            writer.Write(key.rotation.x);
            writer.Write(key.rotation.y);
            writer.Write(key.rotation.z);
            writer.Write(key.rotation.w);
            WriteVector(writer, key.velocity);
            WriteVector(writer, key.angularVelocity);
            for (int i = 0; i < wheelCount; i++)
            {
                writer.Write(key.wheelSlip[i]);
            }
        }
        writer.Flush();

        MemoryStream packed = new MemoryStream();
        using (GZipStream gzip = new GZipStream(packed, CompressionMode.Compress))
        {
            raw.WriteTo(gzip);
        }
        return packed.ToArray();
    }

    public static ReplayData GetReplayDataFromCompressedBuffer(byte[] buffer)
    {
        try
        {
            MemoryStream raw = new MemoryStream();
            using (GZipStream gzip = new GZipStream(new MemoryStream(buffer), CompressionMode.Decompress))
            {
                gzip.CopyTo(raw);
            }
            raw.Position = 0;
            BinaryReader reader = new BinaryReader(raw);

            if (reader.ReadInt32() != REPLAY_FORMAT_VERSION)
            {
                return null;
            }
            ReplayData data = new ReplayData();
            data.board = (Leaderboard)reader.ReadInt32();
            data.carIndex = reader.ReadInt32();
            data.carLivery = reader.ReadInt32();
            data.carColor = reader.ReadInt32();
            int wheelCount = reader.ReadInt32();
            int keyCount = reader.ReadInt32();

            long keySize = 4L * (1 + 3 + 4 + 3 + 3 + (long)wheelCount);
            if (!Enum.IsDefined(typeof(Leaderboard), data.board)
                || data.carIndex < 0 || data.carIndex >= PlayerManager.car_names.Length
                || wheelCount < 0 || keyCount < 0
                || keySize * keyCount != raw.Length - raw.Position)
            {
                return null;
            }

            for (int k = 0; k < keyCount; k++)
            {
                ReplayKey key = new ReplayKey();
                key.time = reader.ReadSingle();
                key.position = ReadVector(reader);
                key.rotation = new Quaternion(reader.ReadSingle(), reader.ReadSingle(), reader.ReadSingle(), reader.ReadSingle());
                key.velocity = ReadVector(reader);
                key.angularVelocity = ReadVector(reader);
                key.wheelSlip = new float[wheelCount];
                for (int i = 0; i < wheelCount; i++)
                {
                    key.wheelSlip[i] = reader.ReadSingle();
                }
                data.keys.Add(key);
            }
            return data;
        }
        catch (Exception e)
        {
            Debug.LogWarning("Couldn't unpack replay data: " + e.Message);
            return null;
        }
    }

    private static void WriteVector(BinaryWriter writer, Vector3 v)
    {
        writer.Write(v.x);
        writer.Write(v.y);
        writer.Write(v.z);
    }

    private static Vector3 ReadVector(BinaryReader reader)
    {
        return new Vector3(reader.ReadSingle(), reader.ReadSingle(), reader.ReadSingle());
    }

    #endregion
}
