// Stand-in for the Spine importer's AttachmentType: only the type is named by the game.
namespace UnitySpineImporter
{
    public enum AttachmentType
    {
    }
}
