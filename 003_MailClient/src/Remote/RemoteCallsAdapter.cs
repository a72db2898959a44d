namespace MailClient.Remote;

/// <summary>The remote calls of the program, made through the product's web API.</summary>
public class RemoteCallsAdapter : IRemoteCalls
{
	private readonly RestApiClient client;

	public RemoteCallsAdapter(RestApiClient client)
	{
		this.client = client;
	}
}
