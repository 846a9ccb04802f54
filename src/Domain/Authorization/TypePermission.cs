namespace GallaTor.Domain.Authorization;

/// <summary>
/// Program creates one button per member, so a new member adds a button.
/// </summary>
public enum TypePermission
{
    Read,
    Create,
    Update,
    Delete,
}
