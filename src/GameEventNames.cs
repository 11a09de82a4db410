/// <summary>
/// Names of game events: mostly start and end pairs of scripted sequences, plus rabbit-reached
/// milestones.
/// </summary>
public enum GameEventNames {
	OnFirstRabbitReached,
	OnSecondRabbitReached,
	OnSoundSourceCollectSequenceStart,
	OnSoundSourceCollectSequenceEnd,
	OnPlayerLeavePlayableAreaSequenceStart,
	OnLeavePlayableAreaMessageShown,
	OnPlayerLeavePlayableAreaSequenceEnd,
	OnEndSequenceStart,
	OnEndSequenceEnd
}
