/*
 * Declares a delegate type that takes one IntegrationArgs argument and returns nothing.
 */
namespace Battlehub.Integration
{
    public delegate void IntegrationHandler(IntegrationArgs args);
}
