<%@ Page Language="C#" Src="Payment.aspx.cs" Inherits="EvreTix.WebSite.User.Payment" %>
<html>
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>充值查询</title>
</head>
<body>
    <form id="form1" runat="server">
        <h3><%= areaName %> 充值查询</h3>
        <asp:Label ID="Label7" runat="server" Text="开始时间：" /><asp:TextBox ID="startDate" runat="server" />
        <asp:Label ID="Label8" runat="server" Text="结束时间：" /><asp:TextBox ID="endDate" runat="server" />
        <asp:Label ID="Label1" runat="server" Text="支付单号：" /><asp:TextBox ID="paymentNum" runat="server" />
        <asp:Label ID="Label2" runat="server" Text="游戏帐号：" /><asp:TextBox ID="GameNum" runat="server" />
        <asp:Label ID="Label3" runat="server" Text="卡号：" /><asp:TextBox ID="cardNum" runat="server" />
        <asp:Button ID="search" runat="server" Text="查询" OnClick="search_Click" />
        <table border="1">
            <tr><th>支付单号</th><th>游戏帐号</th><th>卡号</th><th>充值时间</th><th>结果</th></tr>
            <asp:Repeater ID="gvCard" runat="server">
                <ItemTemplate>
                    <tr><td><%# Eval("paymentNum") %></td><td><%# Eval("GameUser") %></td><td><%# GetCardNum(Eval("CardNum").ToString()) %></td><td><%# Eval("PayTime") %></td><td><%# GetResult(Eval("Status").ToString(), Eval("IsSend").ToString(), Eval("IsChange").ToString()) %></td></tr>
                </ItemTemplate>
            </asp:Repeater>
        </table>
        共<asp:Label ID="Allnum" runat="server" Text="0" />条
        <asp:Label ID="Toppage" runat="server" Text="首页" />
        <asp:Label ID="Nextpage" runat="server" Text="上一页" />
        <asp:Label ID="Downpage" runat="server" Text="下一页" />
        <asp:Label ID="Endpage" runat="server" Text="尾页" />
        第<asp:Label ID="Nowpage" runat="server" Text="1" />/<asp:Label ID="PageSize" runat="server" Text="1" />页
        每页<asp:Label ID="pagess" runat="server" Text="20" />条
        转到<asp:DropDownList ID="DropDownList1" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DropDownList1_SelectedIndexChanged" />页
    </form>
</body>
</html>
