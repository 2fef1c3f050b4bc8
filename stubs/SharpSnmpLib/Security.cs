// Stand-in for the SNMP library (see Data.cs): the SNMPv3 users and their settings, held only.
using System.Collections.Generic;

namespace Lextm.SharpSnmpLib.Security
{
    /// <summary>
    /// The providers here only keep the pass phrase and, for privacy, the paired authentication
    /// provider. The library's providers also derive keys from the phrase and authenticate, encrypt
    /// and decrypt each message; none of these do.
    /// </summary>
    public abstract class AuthenticationProvider
    {
        protected AuthenticationProvider(OctetString phrase)
        {
            Phrase = phrase;
        }

        public OctetString Phrase { get; private set; }
    }

    public sealed class MD5AuthenticationProvider : AuthenticationProvider
    {
        public MD5AuthenticationProvider(OctetString phrase) : base(phrase)
        {
        }
    }

    public sealed class SHA1AuthenticationProvider : AuthenticationProvider
    {
        public SHA1AuthenticationProvider(OctetString phrase) : base(phrase)
        {
        }
    }

    public abstract class PrivacyProvider
    {
        protected PrivacyProvider(OctetString phrase, AuthenticationProvider authentication)
        {
            Phrase = phrase;
            AuthenticationProvider = authentication;
        }

        public OctetString Phrase { get; private set; }
        public AuthenticationProvider AuthenticationProvider { get; private set; }
    }

    /// <summary>No privacy; DefaultPair has no authentication either.</summary>
    public sealed class DefaultPrivacyProvider : PrivacyProvider
    {
        public static readonly DefaultPrivacyProvider DefaultPair = new DefaultPrivacyProvider(null);

        public DefaultPrivacyProvider(AuthenticationProvider authentication) : base(null, authentication)
        {
        }
    }

    public sealed class DESPrivacyProvider : PrivacyProvider
    {
        public DESPrivacyProvider(OctetString phrase, AuthenticationProvider authentication) : base(phrase, authentication)
        {
        }
    }

    public sealed class AESPrivacyProvider : PrivacyProvider
    {
        public AESPrivacyProvider(OctetString phrase, AuthenticationProvider authentication) : base(phrase, authentication)
        {
        }
    }

    public sealed class UserRegistry
    {
        private readonly Dictionary<OctetString, PrivacyProvider> users = new Dictionary<OctetString, PrivacyProvider>();

        public void Add(OctetString userName, PrivacyProvider provider)
        {
            users[userName] = provider;
        }

        public PrivacyProvider Find(OctetString userName)
        {
            PrivacyProvider provider;
            return users.TryGetValue(userName, out provider) ? provider : null;
        }
    }
}
