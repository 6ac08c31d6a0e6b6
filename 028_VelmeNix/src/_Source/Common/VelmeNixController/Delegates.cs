/// <summary>
/// Delegate types for parameterless callbacks and single-byte message callbacks.
/// </summary>
public delegate void AudioDelegate();

public delegate void MessageDelegate(byte message);

public delegate void PeerCloseCallback();
