/*
 * Answers whether a right is held, looked up either by resource code or by resource id.
 */
using GallaTor.Domain.Authorization.StrongIds;

namespace GallaTor.Domain.Authorization;

public interface IPermissionGranting
{
    bool IsGranted(string ressourceCode, TypePermission type);

    bool IsGranted(RessourceId resId, TypePermission type);
}
