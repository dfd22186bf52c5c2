// Stand-in for the Windows Runtime sign-in service (Windows.Security.Authentication.OnlineId). The
// service is not rebuilt: nobody is signed in, so every identity comes back without tickets.
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Windows.Security.Authentication.OnlineId
{
    public enum CredentialPromptType
    {
        DoNotPrompt = 2
    }

    public sealed class OnlineIdServiceTicketRequest
    {
        public OnlineIdServiceTicketRequest(string service, string policy)
        {
        }
    }

    public sealed class OnlineIdServiceTicket
    {
        public string Value { get; private set; }
    }

    public sealed class UserIdentity
    {
        private readonly List<OnlineIdServiceTicket> tickets = new List<OnlineIdServiceTicket>();

        public IReadOnlyList<OnlineIdServiceTicket> Tickets
        {
            get { return this.tickets; }
        }
    }

    public sealed class OnlineIdAuthenticator
    {
        public Task<UserIdentity> AuthenticateUserAsync(IEnumerable<OnlineIdServiceTicketRequest> requests, CredentialPromptType credentialPromptType)
        {
            return Task.FromResult(new UserIdentity());
        }
    }
}
