/*
 * Defines two named configuration sources: Web with value 0 and App with value 1.
 */
namespace ALMEVIO.Core
{
    public enum ConfigSource {Web = 0, App = 1}
}
