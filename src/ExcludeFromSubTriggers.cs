/*
 * Marker attribute with no members; it carries no data.
 */
using System;

public class ExcludeFromSubTriggers : Attribute {}
