namespace Garlavik.SocialNetwork
{
	/// <summary>
	/// The access token a social network hands back when an outside account is linked
	/// (001 UserSocial.OAuthInfo.Token); its expiry is kept beside it by the caller.
	/// </summary>
	[System.Serializable]
	public class AccessToken
	{
	}
}
