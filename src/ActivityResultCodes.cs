/// <summary>
/// Named integer constants for Android and Google Play result codes, months, ad banner sizes,
/// achievements, leaderboards, quests and multiplayer states. The explicit values let a raw int
/// from the platform be cast straight to the matching member. Some enums start at 1 or -1, leave
/// gaps, or declare members out of numeric order, so casting and default values follow the numbers,
/// not the order.
/// </summary>
public enum AdroidActivityResultCodes {
	RESULT_OK = -1,
	RESULT_CANCELED = 0,
	RESULT_FIRST_USER = 1,
}


/// <summary>
/// Zero-based: DateTime.Month runs 1 to 12, so it must be reduced by one before casting. For
/// example, March is 3 in DateTime and maps to MARCH = 2.
/// </summary>
public enum AndroidMonth {
	JANUARY = 0,
	FEBRUARY = 1,
	MARCH = 2,
	APRIL = 3,
	MAY = 4,
	JUNE = 5,
	JULY = 6,
	AUGUST = 7,
	SEPTEMBER = 8,
	OCTOBER = 9,
	NOVEMBER = 10,
	DECEMBER = 11,
}


/// <summary>
/// No member has the value 0, so default(GADBannerSize) or an unset field is not a named size.
/// </summary>
public enum GADBannerSize {
	BANNER = 1,
	SMART_BANNER = 2,
	FULL_BANNER = 3,
	LEADERBOARD = 4,
	MEDIUM_RECTANGLE = 5,
}


public enum GADInAppResolution {
	RESOLUTION_SUCCESS = 0,
	RESOLUTION_FAILURE = 1,
	RESOLUTION_INVALID_PRODUCT = 2,
	RESOLUTION_CANCELLED = 3,
}


public enum GPAchievementState {
	STATE_UNLOCKED = 0,
	STATE_REVEALED = 1,
	STATE_HIDDEN = 2,
}


public enum GPAchievementType {
	TYPE_STANDARD = 0,
	TYPE_INCREMENTAL = 1,
}


/// <summary>
/// Declared in descending order, but the values run TODAY 0, WEEK 1, ALL_TIME 2, and a cast uses
/// only the values.
/// </summary>
public enum GPBoardTimeSpan {
	ALL_TIME = 2,
	WEEK = 1,
	TODAY = 0,
}


public enum GPCollectionType {
	GLOBAL = 0,
	FRIENDS = 1,
}


public enum GPConnectionState {
	STATE_UNCONFIGURED = 0,
	STATE_DISCONNECTED = 1,
	STATE_CONNECTING = 2,
	STATE_CONNECTED = 3,
}


public enum GPGameRequestType {
	TYPE_GIFT = 1,
	TYPE_WISH = 2,
}


public enum GPLogLevel {
	VERBOSE = 0,
	INFO = 1,
	WARNING = 2,
	ERROR = 3,
}


public enum GP_AppStateStatusCodes {
	STATUS_OK = 0,
	STATUS_INTERNAL_ERROR = 1,
	STATUS_CLIENT_RECONNECT_REQUIRED = 2,
	STATUS_NETWORK_ERROR_STALE_DATA = 3,
	STATUS_NETWORK_ERROR_NO_DATA = 4,
	STATUS_NETWORK_ERROR_OPERATION_DEFERRED = 5,
	STATUS_NETWORK_ERROR_OPERATION_FAILED = 6,
	STATUS_DEVELOPER_ERROR = 7,
	/// <summary>
	/// Values 8 to 13 and 16 to 1999 have no member, so casting such a code gives an unnamed value
	/// and Enum.IsDefined returns false.
	/// </summary>
	STATUS_INTERRUPTED = 14,
	STATUS_TIMEOUT = 15,
	STATUS_WRITE_OUT_OF_DATE_VERSION = 2000,
	STATUS_WRITE_SIZE_EXCEEDED = 2001,
	STATUS_STATE_KEY_NOT_FOUND = 2002,
	STATUS_STATE_KEY_LIMIT_EXCEEDED = 2003,
}


/// <summary>
/// The first three values match AdroidActivityResultCodes, so the same raw result int can be cast
/// to either enum.
/// </summary>
public enum GP_GamesActivityResultCodes {
	RESULT_OK = -1,
	RESULT_CANCELED = 0,
	RESULT_FIRST_USER = 1,
	RESULT_RECONNECT_REQUIRED = 10001,
	RESULT_SIGN_IN_FAILED = 10002,
	RESULT_LICENSE_FAILED = 10003,
	RESULT_APP_MISCONFIGURED = 10004,
	RESULT_LEFT_ROOM = 10005,
	RESULT_NETWORK_FAILURE = 10006,
	RESULT_SEND_REQUEST_FAILED = 10007,
	RESULT_INVALID_ROOM = 10008,
}


public enum GP_InvitationType {
	INVITATION_TYPE_REAL_TIME = 0,
	INVITATION_TYPE_TURN_BASED = 1,
}


public enum GP_PlayServicesStatus {
	SUCCESS = 0,
	SERVICE_MISSING = 1,
	/// <summary>
	/// Out of numeric order: SERVICE_UPDATING is 18 and VERSION_UPDATE_REQUIRED is 2.
	/// </summary>
	SERVICE_UPDATING = 18,
	SERVICE_VERSION_UPDATE_REQUIRED = 2,
	SERVICE_DISABLED = 3,
	SERVICE_INVALID = 9,
}


public enum GP_QuestSortOrder {
	SORT_ORDER_RECENTLY_UPDATED_FIRST = 0,
	SORT_ORDER_ENDING_SOON_FIRST = 1,
}


public enum GP_QuestState {
	STATE_UPCOMING = 1,
	STATE_OPEN = 2,
	STATE_ACCEPTED = 3,
	STATE_COMPLETED = 4,
	STATE_EXPIRED = 5,
	STATE_FAILED = 6,
}


/// <summary>
/// Values 1 to 6 match GP_QuestState one for one. 101 and 102 are selection filters with no
/// matching state.
/// </summary>
public enum GP_QuestsSelect {
	SELECT_UPCOMING = 1,
	SELECT_OPEN = 2,
	SELECT_ACCEPTED = 3,
	SELECT_COMPLETED = 4,
	SELECT_EXPIRED = 5,
	SELECT_FAILED = 6,
	SELECT_COMPLETED_UNCLAIMED = 101,
	SELECT_ENDING_SOON = 102,
}


/// <summary>
/// Has the same 0 and 1 values as GP_RTM_PackageType, so the two convert to each other through an
/// int cast.
/// </summary>
public enum GP_RTM_MessageType {
	Reliable = 0,
	Unreliable = 1,
}


public enum GP_RTM_PackageType {
	RELIABLE = 0,
	UNRELIABLE = 1,
}


public enum GP_RTM_ParticipantStatus {
	STATUS_NOT_INVITED_YET = 0,
	STATUS_INVITED = 1,
	STATUS_JOINED = 2,
	STATUS_DECLINED = 3,
	STATUS_LEFT = 4,
	STATUS_FINISHED = 5,
	STATUS_UNRESPONSIVE = 6,
}


public enum GP_RTM_RoomStatus {
	/// <summary>
	/// The -1 member sits beside the 0 to 3 room statuses.
	/// </summary>
	ROOM_VARIANT_DEFAULT = -1,
	ROOM_STATUS_INVITING = 0,
	ROOM_STATUS_AUTO_MATCHING = 1,
	ROOM_STATUS_CONNECTING = 2,
	ROOM_STATUS_ACTIVE = 3,
}


public enum GP_TBM_MatchStatus {
	MATCH_STATUS_AUTO_MATCHING = 0,
	MATCH_STATUS_ACTIVE = 1,
	MATCH_STATUS_COMPLETE = 2,
	MATCH_STATUS_EXPIRED = 3,
	MATCH_STATUS_CANCELED = 4,
}


public enum GP_TBM_MatchTurnStatus {
	MATCH_TURN_STATUS_INVITED = 0,
	MATCH_TURN_STATUS_MY_TURN = 1,
	MATCH_TURN_STATUS_THEIR_TURN = 2,
	MATCH_TURN_STATUS_COMPLETE = 3,
}


public enum GP_TBM_MatchesSortOrder {
	SORT_ORDER_MOST_RECENT_FIRST = 0,
	SORT_ORDER_SOCIAL_AGGREGATION = 1,
}


public enum GP_TBM_ParticipantResult {
	/// <summary>
	/// Uninitialised is -1, so a zero-initialised field reads as MATCH_RESULT_WIN. Any "not set
	/// yet" value must be assigned explicitly.
	/// </summary>
	MATCH_RESULT_UNINITIALIZED = -1,
	MATCH_RESULT_WIN = 0,
	MATCH_RESULT_LOSS = 1,
	MATCH_RESULT_TIE = 2,
	MATCH_RESULT_NONE = 3,
	MATCH_RESULT_DISCONNECT = 4,
	MATCH_RESULT_DISAGREED = 5,
}
