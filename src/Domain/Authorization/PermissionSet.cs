/*
 * Stores a fixed list of permissions and answers rights queries by a linear search over them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GallaTor.Domain.Authorization.Entities;
using GallaTor.Domain.Authorization.StrongIds;

namespace GallaTor.Domain.Authorization;

/// <summary>
/// The rights granted to the signed-in user; resource codes are compared ordinally.
/// </summary>
public class PermissionSet : IPermissionGranting
{
    private readonly List<Permission> _permissions;

    public PermissionSet(IEnumerable<Permission> permissions)
    {
        // The list is copied once, so later changes to the source sequence don't change the set.
        _permissions = permissions.ToList();
    }

    /// <summary>
    /// The code must match exactly, so "orders" does not match "ORDERS".
    /// </summary>
    public bool IsGranted(string ressourceCode, TypePermission type)
        => _permissions.Exists(p => p.Type == type && string.Equals(p.RessourceCode, ressourceCode, StringComparison.Ordinal));

    /// <summary>
    /// Only the id and the type are compared here, and the code is ignored.
    /// </summary>
    public bool IsGranted(RessourceId resId, TypePermission type)
        => _permissions.Exists(p => p.Type == type && p.RessourceId == resId);
}
