/*
 * Creates an instant Teams meeting by posting a one-hour meeting that starts now to the
 * me/onlineMeetings endpoint of Microsoft Graph, sending the password stored in the
 * configuration's credentials as the bearer token. Every handled outcome comes back as an
 * InstantMeetingResult that holds either the joinWebUrl as an absolute Uri or a message, so HTTP
 * error codes and a missing address do not throw; only HttpRequestException is caught, so
 * cancellation and other errors still reach the caller. The HTTP client comes from the interaction
 * controller and writes to the protocol log only when the configuration enables logging.
 */
using System.Net;
using System.Net.Http.Headers;
using System.Text;
using System.Text.Json.Nodes;
using MailClient.Accounts;
using MailClient.Accounts.OnlineMeeting;
using MailClient.Schedule.OnlineMeeting;

namespace MailClient.Protocols.OnlineMeeting.MicrosoftTeams;

/// <summary>
/// Microsoft Teams meetings through Microsoft Graph (POST me/onlineMeetings), signed in with the
/// configuration's OAuth access token.
/// </summary>
public class MicrosoftTeamsOnlineMeetingProvider : IOnlineMeetingProvider
{
	private const string GraphUrl = "https://graph.microsoft.com/v1.0/";
	private readonly IInteractionController interactionController;

	public MicrosoftTeamsOnlineMeetingProvider(IAccountConfiguration configuration, string emailAddress, IInteractionController interactionController)
	{
		Configuration = configuration;
		EmailAddress = emailAddress;
		this.interactionController = interactionController;
	}

	public IAccountConfiguration Configuration { get; }

	/// <summary>The address of the Microsoft account the meetings are made with.</summary>
	public string EmailAddress { get; }

	public bool SupportsOnlineMeeting => true;

	public bool OnlineMeetingEnabled => Configuration.Enabled;

	public OnlineMeetingProperties OnlineMeetingProperties => OnlineMeetingProperties.InstantMeetingCreation | OnlineMeetingProperties.LobbyMode | OnlineMeetingProperties.Recording;

	public string OnlineMeetingProviderName => "Microsoft Teams";

	public string OnlineMeetingProviderNameWithUsername => OnlineMeetingProviderName + " (" + EmailAddress + ")";

	public async Task<InstantMeetingResult> ScheduleInstantMeetingAsync(CancellationToken cancellationToken)
	{
		// The credentials hold the access token; an empty one means there has been no sign-in, so
		// no request is sent at all.
		string token = Configuration.Credentials.RevealPassword();
		if (string.IsNullOrEmpty(token))
			return new InstantMeetingResult(null, OnlineMeetingProviderNameWithUsername + ": not signed in.");
		// Both times are UTC in round-trip format, so the end is exactly one hour after the start
		// in the same form.
		var start = DateTime.UtcNow;
		var body = new JsonObject
		{
			["startDateTime"] = start.ToString("o"),
			["endDateTime"] = start.AddHours(1).ToString("o"),
			["subject"] = OnlineMeetingProviderName,
		};
		using var client = interactionController.CreateHttpClient(null, Configuration.EnableLog ? interactionController.GetProtocolLog(Configuration) : null);
		using var request = new HttpRequestMessage(HttpMethod.Post, GraphUrl + "me/onlineMeetings")
		{
			Content = new StringContent(body.ToJsonString(), Encoding.UTF8, "application/json"),
		};
		request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", token);
		try
		{
			using var response = await client.SendAsync(request, cancellationToken).ConfigureAwait(false);
			string text = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
			if (!response.IsSuccessStatusCode)
				return new InstantMeetingResult(null, response.StatusCode == HttpStatusCode.Unauthorized ? OnlineMeetingProviderNameWithUsername + ": sign in again." : string.Format("{0} ({1})", response.ReasonPhrase, (int)response.StatusCode));
			string? joinUrl = (string?)JsonNode.Parse(text)?["joinWebUrl"];
			// A missing, non-string or relative joinWebUrl fails TryCreate and gives the error
			// result instead of a Uri.
			return Uri.TryCreate(joinUrl, UriKind.Absolute, out var uri) ? new InstantMeetingResult(uri, null) : new InstantMeetingResult(null, "The service sent no meeting address.");
		}
		catch (HttpRequestException ex)
		{
			return new InstantMeetingResult(null, ex.Message);
		}
	}
}
