/*
 * One right: a permission type on a resource, named by both its id and its code.
 */
using GallaTor.Domain.Authorization.StrongIds;

namespace GallaTor.Domain.Authorization.Entities;

public record Permission(RessourceId RessourceId, string RessourceCode, TypePermission Type);
