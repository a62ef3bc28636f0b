-- Area 1: 45 rows, P1 (oldest) to P45 (newest); area 2: no rows; area 3: one row with the same number as area 1's P1.
delete from GM_Pay;
delete from Game_Area;
insert into Game_Area values (1, '一区'), (2, '二区'), (3, '三区');
insert into GM_Pay (AreaID, paymentNum, GameUser, CardNum, PayTime, Status, IsSend, IsChange)
select 1, 'P' || i, 'u' || i % 3,
       case i when 45 then ' ' when 44 then 'A11,A12' else 'C' || i end,
       timestamp '2026-01-01' + (i - 1) * interval '1 day',
       case i when 44 then 0 else 1 end, case i when 44 then 0 else 1 end, 1
from generate_series(1, 45) i;
insert into GM_Pay (AreaID, paymentNum, GameUser, CardNum, PayTime, Status, IsSend, IsChange)
values (3, 'P1', 'u1', 'C1', '2026-01-01', 1, 1, 1);
