namespace GallaTor.Domain.Authorization.StrongIds;

/// <summary>
/// Value equality on Value is what IsGranted by id relies on.
/// </summary>
public readonly record struct RessourceId(int Value);
