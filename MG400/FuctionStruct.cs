/*
 * Bundles a FuctionEnum value, a CommonEntity and an integer Index into one struct.
 */
using System;
using Common;

namespace MG400
{
    public enum FuctionEnum
    {
        PC1,
        PC2
    }

    public struct FuctionStruct
    {
        public FuctionEnum _Fenum;
        public CommonEntity _entity;
        public int Index;

    }
}
