create table if not exists Game_Area (
    AreaID int primary key,
    AreaName varchar(50) not null
);
create table if not exists GM_Pay (
    ID serial primary key,
    AreaID int not null,
    paymentNum varchar(50) not null,
    GameUser varchar(50) not null,
    CardNum text not null,
    PayTime timestamp not null,
    Status smallint not null,
    IsSend smallint not null,
    IsChange smallint not null
);
