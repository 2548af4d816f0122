delete from SYS_USERBASE where UB_USERID = :'id';
insert into SYS_USERBASE values (:'id', encode(encrypt_iv(convert_to(:'pass', 'UTF8'), sha256(convert_to(:'key', 'UTF8')), decode(md5(:'key'), 'hex'), 'aes'), 'base64'), :'start', :'end');
