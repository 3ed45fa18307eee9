/// <summary>
/// Data holder with four public fields: two token strings, expires_in as long, and token_type.
/// </summary>
public class AuthenticationJson
{
    public string access_token;
    public string refresh_token;
    public long expires_in;
    public string token_type;
}
