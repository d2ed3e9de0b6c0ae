/// <summary>
/// Two app variants valued 0 and 1, so the default AppType value is GooglePlay_iOsFree.
/// </summary>
public enum AppType {
	GooglePlay_iOsFree = 0,
	Amazon_iOsFull = 1,
}
