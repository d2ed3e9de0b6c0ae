/// <summary>
/// Integer-valued enumerations for iOS native features: Game Center collections, invites, matches,
/// photos, time spans and turn-based states, plus date pickers, dialogs, gallery formats, StoreKit
/// errors, purchases, music playback and iAd placement. Each member is defined by its explicit
/// value, not its position: GK_CollectionType lists GLOBAL = 1 before FRIENDS = 0, and GK_TimeSpan
/// runs from 2 down to 0.
/// </summary>
public enum GK_CollectionType {
	GLOBAL = 1,
	FRIENDS = 0,
}

public enum GK_InviteRecipientResponse {
	Accepted = 0,
	Declined = 1,
	Failed = 2,
	Incompatible = 3,
	UnableToConnect = 4,
	NoAnswer = 5,
}

public enum GK_MatchSendDataMode {
	RELIABLE = 0,
	UNRELIABLE = 1,
}

public enum GK_MatchType {
	TurnBased = 0,
	RealTime = 1,
}

public enum GK_PhotoSize {
	GKPhotoSizeSmall = 0,
	GKPhotoSizeNormal = 1,
}

public enum GK_PlayerConnectionState {
	Unknown = 0,
	Connected = 1,
	Disconnected = 2,
}

public enum GK_TimeSpan {
	ALL_TIME = 2,
	WEEK = 1,
	TODAY = 0,
}

public enum GK_TurnBasedMatchOutcome {
	None = 0,
	Quit = 1,
	Won = 2,
	Lost = 3,
	Tied = 4,
	TimeExpired = 5,
	First = 6,
	Second = 7,
	Third = 8,
	Fourth = 9,
}

public enum GK_TurnBasedMatchStatus {
	Unknown = 0,
	Open = 1,
	Ended = 2,
	Matching = 3,
}

public enum GK_TurnBasedParticipantStatus {
	Unknown = 0,
	Invited = 1,
	Declined = 2,
	Matching = 3,
	Active = 4,
	Done = 5,
}

/// <summary>
/// Values start at 1, so default(IOSDateTimePickerMode), which is 0, matches no named mode.
/// </summary>
public enum IOSDateTimePickerMode {
	Time = 1,
	Date = 2,
	DateAndTime = 3,
	CountdownTimer = 4,
}

public enum IOSDialogResult {
	YES = 0,
	NO = 1,
	RATED = 2,
	REMIND = 3,
	DECLINED = 4,
}

public enum IOSGalleryLoadImageFormat {
	PNG = 0,
	JPEG = 1,
}

/// <summary>
/// SKErrorNone is 8, not 0, so a zero or default value reads as SKErrorUnknown.
/// </summary>
public enum IOSTransactionErrorCode {
	SKErrorUnknown = 0,
	SKErrorClientInvalid = 1,
	SKErrorPaymentCancelled = 2,
	SKErrorPaymentInvalid = 3,
	SKErrorPaymentNotAllowed = 4,
	SKErrorStoreProductNotAvailable = 5,
	SKErrorPaymentNoPurchasesToRestore = 6,
	SKErrorPaymentServiceNotInitialized = 7,
	SKErrorNone = 8,
}

public enum InAppPurchaseState {
	Purchased = 0,
	Failed = 1,
	Deferred = 2,
	Restored = 3,
}

public enum MP_MusicPlaybackState {
	Stopped = 0,
	Playing = 1,
	Paused = 2,
	MPMInterrupted = 3,
	SeekingForward = 4,
	SeekingBackward = 5,
}

/// <summary>
/// Default (0) and None (1) are separate modes, so a default-initialized value is Default, not
/// None.
/// </summary>
public enum MP_MusicRepeatMode {
	Default = 0,
	None = 1,
	One = 2,
	All = 3,
}

public enum MP_MusicShuffleMode {
	Default = 0,
	Off = 1,
	Songs = 2,
	Albums = 3,
}

public enum iAdGravity {
	TOP = 0,
	BOTTOM = 1,
}
