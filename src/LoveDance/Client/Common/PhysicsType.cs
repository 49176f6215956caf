/*
 * Physics owner kinds, Player 0 to NPCLantern 4.
 */
namespace LoveDance.Client.Common
{
    public enum PhysicsType
    {
        Player,
        NPCMinister,
        NPCGuide,
        NPCDancePartner,
        NPCLantern
    }
}
