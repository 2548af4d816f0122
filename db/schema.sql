create collation chinese_taiwan_stroke_cs_as (provider = icu, locale = 'zh-TW-u-co-stroke');
create extension pgcrypto;
create table SYS_USERBASE (UB_USERID text primary key, UB_PWD text, UB_STARTDATE text, UB_ENDDATE text);
