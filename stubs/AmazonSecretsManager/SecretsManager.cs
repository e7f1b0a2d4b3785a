// Stand-in for the AWS SDK's Secrets Manager client (AWSSDK.SecretsManager, not served here).
// No cloud is reached from this machine: the client holds no secrets, so every read fails the way
// the service fails for a secret it does not hold (ResourceNotFoundException).
namespace Amazon
{
    public sealed class RegionEndpoint
    {
        private RegionEndpoint(string systemName) { SystemName = systemName; }

        public string SystemName { get; }

        public static RegionEndpoint GetBySystemName(string systemName) => new RegionEndpoint(systemName);
    }
}

namespace Amazon.SecretsManager
{
    using Amazon.SecretsManager.Model;

    public interface IAmazonSecretsManager : IDisposable
    {
        Task<GetSecretValueResponse> GetSecretValueAsync(GetSecretValueRequest request, CancellationToken cancellationToken = default);
    }

    public class AmazonSecretsManagerClient : IAmazonSecretsManager
    {
        private readonly RegionEndpoint regiao;

        public AmazonSecretsManagerClient(RegionEndpoint region) { regiao = region; }

        public Task<GetSecretValueResponse> GetSecretValueAsync(GetSecretValueRequest request, CancellationToken cancellationToken = default)
        {
            throw new ResourceNotFoundException($"Secrets Manager can't find the specified secret ({request?.SecretId}, {regiao?.SystemName}): no secret store is reachable here.");
        }

        public void Dispose() { }
    }

    public class AmazonSecretsManagerException : Exception
    {
        public AmazonSecretsManagerException(string message) : base(message) { }
    }
}

namespace Amazon.SecretsManager.Model
{
    public class GetSecretValueRequest
    {
        public string SecretId { get; set; }
        public string VersionStage { get; set; }
    }

    public class GetSecretValueResponse
    {
        public string SecretString { get; set; }
    }

    public class ResourceNotFoundException : AmazonSecretsManagerException
    {
        public ResourceNotFoundException(string message) : base(message) { }
    }
}
