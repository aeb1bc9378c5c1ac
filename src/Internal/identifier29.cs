namespace PlayerIOClient.Internal
{
    /// <summary>
    /// Turns a received game server endpoint into a public one.
    /// </summary>
    internal static class identifier29
    {
        public static ServerEndpoint Convert(identifier115.identifier187 endpoint)
        {
            return new ServerEndpoint(endpoint.identifier188, endpoint.identifier189);
        }
    }
}
