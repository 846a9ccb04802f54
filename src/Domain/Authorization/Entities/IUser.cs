/*
 * The contract a signed-in user must meet, which is only a login.
 */
namespace GallaTor.Domain.Authorization.Entities;

public interface IUser
{
    string Login { get; }
}
