/// <summary>
/// Six connection phases: idle, request, then lost, error, timeout or success.
/// </summary>
public enum ConnectionState
{
	ConnectionState_Idle,
	ConnectionState_Request,
	ConnectionState_Lost,
	ConnectionState_Error,
	ConnectionState_TimeOut,
	ConnectionState_Success
}
