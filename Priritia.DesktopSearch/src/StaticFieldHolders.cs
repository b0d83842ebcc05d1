/// <summary>
/// Declares a set of internal sealed classes whose only members are static fields typed as the
/// class itself. None declares a constructor or method, and no field has an initializer, so every
/// field starts as null until it is assigned. Field names run in two-letter alphabetical order
/// across the classes, from aa through eb, so each name appears once in this set.
/// </summary>
internal sealed class 睷
{
    /// <summary>
    /// Being static, this field is one slot for the whole program rather than one per instance.
    /// Instances can still be created, because a class with no declared constructor gets a
    /// parameterless one.
    /// </summary>
    internal static 睷 aa;
}

internal sealed class 睸
{
    /// <summary>
    /// This class holds thirteen slots, ab through an, which is more than any other class here. All
    /// of them share the class's type, and each starts as null.
    /// </summary>
    internal static 睸 ab;
    internal static 睸 ac;
    internal static 睸 ad;
    internal static 睸 ae;
    internal static 睸 af;
    internal static 睸 ag;
    internal static 睸 ah;
    internal static 睸 ai;
    internal static 睸 aj;
    internal static 睸 ak;
    internal static 睸 al;
    internal static 睸 am;
    internal static 睸 an;
}

internal sealed class 睹
{
    internal static 睹 ao;
    internal static 睹 ap;
}

internal sealed class 睺
{
    internal static 睺 aq;
}

internal sealed class 睻
{
    internal static 睻 ar;
}

internal sealed class 睼
{
    internal static 睼 at;
    internal static 睼 au;
}

internal sealed class 睽
{
    internal static 睽 av;
}

internal sealed class 睾
{
    internal static 睾 aw;
}

internal sealed class 睿
{
    internal static 睿 ax;
}

internal sealed class 瞀
{
    internal static 瞀 ay;
}

internal sealed class 瞁
{
    internal static 瞁 az;
    internal static 瞁 ba;
    internal static 瞁 bb;
}

internal sealed class 瞂
{
    internal static 瞂 bc;
}

internal sealed class 瞃
{
    internal static 瞃 bd;
}

internal sealed class 瞄
{
    internal static 瞄 be;
}

internal sealed class 瞅
{
    internal static 瞅 bf;
}

internal sealed class 瞆
{
    internal static 瞆 bg;
}

internal sealed class 瞇
{
    /// <summary>
    /// Six slots, bh through bm, share this one type. Each is a separate static field that can
    /// reference a different instance or stay null.
    /// </summary>
    internal static 瞇 bh;
    internal static 瞇 bi;
    internal static 瞇 bj;
    internal static 瞇 bk;
    internal static 瞇 bl;
    internal static 瞇 bm;
}

internal sealed class 瞈
{
    internal static 瞈 bn;
    internal static 瞈 bo;
    internal static 瞈 bp;
}

internal sealed class 瞉
{
    internal static 瞉 bq;
    internal static 瞉 br;
    internal static 瞉 bs;
}

internal sealed class 瞊
{
    internal static 瞊 bt;
}

internal sealed class 瞋
{
    internal static 瞋 bu;
    internal static 瞋 bv;
}

internal sealed class 瞌
{
    internal static 瞌 bw;
}

internal sealed class 瞍
{
    internal static 瞍 bx;
}

internal sealed class 瞎
{
    /// <summary>
    /// The sequence jumps from bx to bz, leaving out by. Nothing in these declarations uses that
    /// name, so it remains free.
    /// </summary>
    internal static 瞎 bz;
}

internal sealed class 瞏
{
    internal static 瞏 ca;
    internal static 瞏 cb;
    internal static 瞏 cc;
}

internal sealed class 瞐
{
    internal static 瞐 cd;
}

internal sealed class 瞑
{
    internal static 瞑 ce;
    internal static 瞑 cf;
}

internal sealed class 瞒
{
    internal static 瞒 cg;
}

internal sealed class 瞓
{
    internal static 瞓 ch;
}

internal sealed class 瞔
{
    internal static 瞔 ci;
    internal static 瞔 cj;
}

internal sealed class 瞕
{
    internal static 瞕 ck;
}

internal sealed class 瞖
{
    internal static 瞖 cl;
    internal static 瞖 cm;
    internal static 瞖 cn;
}

internal sealed class 瞗
{
    internal static 瞗 co;
    internal static 瞗 cp;
}

internal sealed class 瞘
{
    internal static 瞘 cq;
    internal static 瞘 cr;
}

internal sealed class 瞙
{
    internal static 瞙 cs;
}

internal sealed class 瞚
{
    internal static 瞚 ct;
    internal static 瞚 cu;
}

internal sealed class 瞛
{
    internal static 瞛 cv;
}

internal sealed class 瞜
{
    internal static 瞜 cw;
}

internal sealed class 瞝
{
    internal static 瞝 cx;
}

internal sealed class 瞞
{
    internal static 瞞 cy;
}

internal sealed class 瞟
{
    internal static 瞟 cz;
}

internal sealed class 瞠
{
    internal static 瞠 da;
    internal static 瞠 db;
}

internal sealed class 瞡
{
    internal static 瞡 dc;
}

internal sealed class 瞢
{
    internal static 瞢 dd;
}

internal sealed class 瞣
{
    internal static 瞣 de;
}

internal sealed class 瞤
{
    internal static 瞤 df;
}

internal sealed class 瞥
{
    internal static 瞥 dg;
}

internal sealed class 瞦
{
    internal static 瞦 dh;
}

internal sealed class 瞧
{
    internal static 瞧 di;
}

internal sealed class 瞨
{
    internal static 瞨 dj;
}

internal sealed class 瞩
{
    internal static 瞩 dk;
}

internal sealed class 瞪
{
    internal static 瞪 dl;
}

internal sealed class 瞫
{
    internal static 瞫 dm;
}

internal sealed class 瞬
{
    internal static 瞬 dn;
}

internal sealed class 瞭
{
    /// <summary>
    /// The sequence jumps from dn to dp, leaving out do. That name is a reserved C# keyword and
    /// could not be used here without the @ escape.
    /// </summary>
    internal static 瞭 dp;
}

internal sealed class 瞮
{
    internal static 瞮 dq;
}

internal sealed class 瞯
{
    internal static 瞯 dr;
}

internal sealed class 瞰
{
    internal static 瞰 ds;
}

internal sealed class 瞱
{
    internal static 瞱 dt;
}

internal sealed class 瞲
{
    internal static 瞲 du;
}

internal sealed class 瞳
{
    internal static 瞳 dv;
}

internal sealed class 瞴
{
    internal static 瞴 dw;
}

internal sealed class 瞵
{
    internal static 瞵 dx;
}

internal sealed class 瞶
{
    internal static 瞶 dy;
}

internal sealed class 瞷
{
    internal static 瞷 dz;
}

internal sealed class 瞸
{
    internal static 瞸 ea;
}

internal sealed class 瞹
{
    /// <summary>
    /// This is the last class in the sequence, and eb is the final field name. A new holder would
    /// need a name not already taken above.
    /// </summary>
    internal static 瞹 eb;
}
